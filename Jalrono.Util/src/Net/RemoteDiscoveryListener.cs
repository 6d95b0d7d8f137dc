/*
 * Answers discovery probes over UDP. The constructor binds port 1313, and StartListening starts a
 * thread that reads each datagram as ASCII. When a datagram equals DiscoveryString ignoring case,
 * the thread sends DiscoveryString back to the sender's address on port 1414. StopListening sets
 * Abort, whose setter closes the socket under the mutex; this unblocks Receive, and the resulting
 * exception is not logged because Abort is already set.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jalrono.Util.Net
{
	public class RemoteDiscoveryListener
	{
		private readonly UdpClient _listener;
		private readonly Thread _listenerThread;
		private readonly Mutex _mutAbort = new Mutex();
		private bool _abort;

		public RemoteDiscoveryListener()
		{
			try
			{
				_listener = new UdpClient(new IPEndPoint(IPAddress.Any, 1313));
			}
			catch (Exception ex)
			{
				CRxErrorLogger.Error("Error trying to open the discovery listener socket: {0} - {1}", ex.Message, ex.StackTrace);
			}

			// Created here but started only by StartListening; a thread can be started once, so
			// StartListening works once per instance.
			_listenerThread = new Thread(ListenThreadProc);
		}

		private bool Abort
		{
			get
			{
				_mutAbort.WaitOne();
				bool bRet = _abort;
				_mutAbort.ReleaseMutex();
				return bRet;
			}
			set 
			{
				_mutAbort.WaitOne();
				_abort = value;

				if (_abort)
				{
					if (_listener != null)
					{
						_listener.Close();
					}
				}
				_mutAbort.ReleaseMutex();
			}
		}

		public string DiscoveryString { get; set; }

		private void ListenThreadProc()
		{
			var ep = new IPEndPoint(IPAddress.Any, 1313);

			while (!Abort)
			{
				try
				{
					if (_listener != null)
					{
						byte[] buf = _listener.Receive(ref ep);

						// Rechecked after Receive returns, since StopListening may have run while
						// it was blocked.
						if (!Abort)
						{
							if ((buf != null) && (buf.Length > 0))
							{
								string msg = Encoding.ASCII.GetString(buf);
								CRxErrorLogger.Debug("Remote Discovery Listener found: {0}", msg);

								// A null DiscoveryString throws here; the catch below logs it and
								// the loop goes on, so set it before probes arrive.
								if (msg.ToUpper() == DiscoveryString.ToUpper())
								{
									buf = Encoding.ASCII.GetBytes(DiscoveryString);
									// Replies go to the port the client listens on, not the
									// probe's source port.
									ep.Port = 1414;
									_listener.Send(buf, buf.Length, ep);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (!Abort)
					{
						CRxErrorLogger.Warn("Discovery listener stopping, may or may not be expected. {0} - {1}", ex.Message, ex.StackTrace);
					}
				}
			}
		}

		public void StartListening()
		{
			_listenerThread.Start();
		}

		public void StopListening()
		{
			Abort = true;

			if (_listener != null)
			{
				_listener.Close();
			}
		}
	}
}
