/*
 * Downloads a web response body into a byte array and exposes it as ASCII text through Data. The
 * Uri and WebRequest constructors fetch at once, so ReadBufferSize is still 256 for them; the
 * parameterless one fetches nothing. A success sets StatusCode to Ok, while a POST request or any
 * exception leaves Data empty and the status None.
 */
using System;
using System.IO;
using System.Text;
using System.Net;

namespace Jalrono.Util.Web
{
    public class HttpStream
    {
        private byte[] m_streamData;
        private int m_readBufferSize = 256;

        private StatusCode m_statusCode = StatusCode.None;

        private string m_uri = "";

        public HttpStream() { }

        public HttpStream( string uri )
        {
            Uri = uri;
            FetchStream( Uri );
        }

        public HttpStream( WebRequest req )
        {
            FetchStream( req );
        }

        /*Public Properties*/
        public int ReadBufferSize
        {
            get { return m_readBufferSize; }
            set { m_readBufferSize = value; }
        }

        public StatusCode StatusCode
        {
            get { return m_statusCode; }
            set { m_statusCode = value; }
        }

        public string Uri
        {
            get { return m_uri; }
            set { m_uri = value; }
        }

        public string Data
        {
            get
            {
                // Encoding.ASCII turns every byte above 127 into '?', so non-ASCII content does
                // not survive.
                if (m_streamData != null)
                    return Encoding.ASCII.GetString( m_streamData );
                else
                    return "";
            }
        }

        /*Private/Protected*/
        private bool FetchStream( WebRequest req )
        {
            WebResponse response = null;

            try
            {
                // Only non-POST methods are read; a POST request is skipped entirely.
                if ( ( "POST" != req.Method.ToUpper() ) )
                {
                    response = req.GetResponse();

                    Stream responseStream = response.GetResponseStream();

                    MemoryStream mso = new MemoryStream();

                    Byte[] buffer = new Byte[ReadBufferSize];
                    int offset = 0;
                    int bytesRead = responseStream.Read( buffer, offset, ReadBufferSize );

                    // Read returns 0 only at end of stream, so each pass copies up to
                    // ReadBufferSize bytes until the body is exhausted.
                    while ( bytesRead != 0 )
                    {
                        mso.Write( buffer, 0, bytesRead );
                        bytesRead = responseStream.Read( buffer, 0, ReadBufferSize );
                        offset += bytesRead;
                    }

                    m_streamData = mso.ToArray();
                    mso.Close();

                    responseStream.Close();

                    this.StatusCode = StatusCode.Ok;
                }

            }
            catch ( Exception e )
            {
                // Failures are only logged to the console, never rethrown.
                Console.WriteLine( e.Message + "-" + e.StackTrace );
            }
            finally
            {
                // Runs on both success and failure so the response is released.
                if ( response != null ) response.Close();
            }

            return false;
        }

        private bool FetchStream( string uri )
        {
            WebRequest req = WebRequest.Create( uri );
            return FetchStream( req );

        }


    }

}
