using System;
using System.Text;
using System.Collections.Generic;

namespace Jalrono.Util.Net
{
	/// <summary>
	/// Rebuilds commands from chunks read off a connection. Each command ends at Delimiter. Text
	/// after the last delimiter is kept in BufferParts and joined with the next call's text.
	/// </summary>
	public class XmlProtocolHandler
	{
		#region Delegates and Events
		public delegate void ProcessCommandDelegate(object state, string command);

		public event ProcessCommandDelegate ProcessCommand;
		#endregion

		#region Member Variables
		private List<string> _bufferParts = new List<string>();
		/// <summary>
		/// Keeps the first bytes of a character that is split across two buffers.
		/// </summary>
		private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();
		/// <summary>
		/// STX marks the end of each command.
		/// </summary>
		private char _delimiter = '\x02'; // ASCII STX
		#endregion

		#region Accessors
		/// <summary>
		/// Responsible for storing buffer parts as they arrive, in the case
		/// of messages too big to be sent in one piech.
		/// </summary>
		protected List<string> BufferParts
		{
			get { return _bufferParts; }
			set { _bufferParts = value; }
		}

		/// <summary>
		/// The character used to represent the end of a transmission.
		/// </summary>
		protected char Delimiter
		{
			get { return _delimiter; }
			set { _delimiter = value; }
		}

		#endregion

		#region Public API
		/// <summary>
		///	Processes the buffer received from the client and will raise the ProcessCommand event as a command is added.
		///	The full text of the command will be delivered to any event handlers hooked up.
		/// </summary>
		public void ProcessBuffer(byte[] buffer, object state)
		{
            DateTime start = DateTime.Now;
            #region Remove any 'nil' characters from the string and deliver the rest
            // NUL characters are dropped, so zero padding in a fixed-size receive buffer never
            // reaches a command. A character split across buffers is finished by the next one.
            char[] chars = new char[_decoder.GetCharCount(buffer, 0, buffer.Length)];
            string str = new string(chars, 0, _decoder.GetChars(buffer, 0, buffer.Length, chars, 0)).Replace("\0", string.Empty);
			StringBuilder strb = new StringBuilder();

			CRxErrorLogger.Debug("Data read from client was {0}", str);

			for (int i = 0; i < str.Length; i++)
			{
				// Two delimiters in a row deliver an empty command.
				if (str[i] == Delimiter)
				{
					CRxErrorLogger.Debug("Delimeter found in current string, reconstructing command buffer from parts.");
					// get this string and store in buffer
					BufferParts.Add(strb.ToString());
					// release string builder
					strb = new StringBuilder();

					// deliver buffer and start building a new one
					StringBuilder newstrb = new StringBuilder();

					foreach (string partial in BufferParts)
					{
						CRxErrorLogger.Debug("Piece:\r\n {0}", partial);
						newstrb.Append(partial);
					}

                    // Cleared before dispatch, so handlers see a fresh state if they feed data
                    // back in.
                    BufferParts.Clear();

					string command = newstrb.ToString();

					if (ProcessCommand != null)
					{
						CRxErrorLogger.Debug("Handling command\r\n{0}", command);
						Delegate[] delegates = ProcessCommand.GetInvocationList();

						// Each handler is called on its own, so an exception in one does not stop
						// the rest. DynamicInvoke wraps that exception, so ex.Message is the
						// wrapper's text.
						foreach (Delegate del in delegates)
						{
							try
							{
								del.DynamicInvoke(state, command);
							}
							catch (Exception ex)
							{
								CRxErrorLogger.Error("Failed to dispatch whole command to handler: {0} - {1}", ex.Message, ex.StackTrace);
							}
						}
					}

				}
				else
				{
					strb.Append(str[i]);
				}
			}
            #endregion

            // Hold onto any leftovers
            BufferParts.Add(strb.ToString());
            CRxErrorLogger.Debug("Finished processing data buffer in {0} ms.", (DateTime.Now - start).TotalMilliseconds);
		}
		#endregion
	}
}
