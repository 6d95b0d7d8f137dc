/*
 * Finds remote servers over UDP. DiscoverServers sends the discovery string as ASCII to port 1313,
 * at the address in the RemoteDiscovery.Address setting or else the broadcast address, while a
 * background thread receives replies on port 1414. Each reply adds the sender's address to Servers
 * and raises ServerFound. A one-shot ten-second timer then ends the search. The mutex-guarded
 * Abort flag is shared between that timer callback and the listener thread, and closing the
 * sockets is what unblocks the pending Receive.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jalrono.Util.Net
{
	public class RemoteDiscoveryClient
	{
		public event ServerFoundDelegate ServerFound;
		public event ServerDiscoveryCompleteDelegate DiscoveryComplete;

		// A list of servers found from the 'ServerFound' event
		private readonly ArrayList m_servers;
		private bool m_abort;
		private UdpClient m_client;
		private readonly Thread m_listenerThread;
		private UdpClient m_listener;
		/// <summary>
		/// Guards m_abort, which the timer callback writes and the listener thread reads.
		/// </summary>
		private readonly Mutex m_mutAbort = new Mutex();
		private Timer m_timer;

		public RemoteDiscoveryClient()
		{
			m_servers = new ArrayList();
			// Wrapped so that adds from the listener thread and reads by callers through Servers
			// are synchronized.
			m_servers = ArrayList.Synchronized(m_servers);
			// The listener thread starts here, ahead of any broadcast, so replies sent to port
			// 1414 have a receiver. It runs in the background, so a client whose discovery never
			// timed out does not keep the process from exiting.
			m_listenerThread = new Thread(ListenerThreadProc) { IsBackground = true };
			m_listenerThread.Start();
		}

		public ArrayList Servers
		{
			get { return m_servers; }
		}

		protected bool Abort
		{
			get
			{
				m_mutAbort.WaitOne();
				bool bRet = m_abort;
				m_mutAbort.ReleaseMutex();
				return bRet;
			}
			set 
			{
				m_mutAbort.WaitOne();
				m_abort = value;
				m_mutAbort.ReleaseMutex();
			}
		}

		public void DiscoverServers(string discoveryString)
		{
			m_client = new System.Net.Sockets.UdpClient();
			var ep = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings["RemoteDiscovery.Address"] ?? IPAddress.Broadcast.ToString()), 1313);
			byte[] buf = Encoding.ASCII.GetBytes(discoveryString);
			m_client.Send(buf, buf.Length, ep);
			// Due time 10000 ms with period -1, so the callback runs once and does not repeat.
			m_timer = new Timer(OnTimeout, null, 10000, -1);
		}

		protected void OnTimeout(object obj)
		{
			// Set first so the listener loop sees the abort once Close makes its blocked Receive
			// fail.
			Abort = true;

			try
			{
				// Null when the listener thread has not yet bound port 1414.
				if (m_listener != null)
				{
					m_listener.Close();
				}

				if (m_client != null)
				{
					m_client.Close();
				}

				if (DiscoveryComplete != null)
				{
					DiscoveryComplete(this);
				}
			}
			catch (Exception ex)
			{
				CRxErrorLogger.Error("Error cleaning up discovery client: {0} - {1}", ex.Message, ex.StackTrace);
			}
		}

		protected void ListenerThreadProc()
		{
			// Binding port 1414 can fail, for instance when another socket holds it; the outer
			// catch then logs and the thread ends without receiving.
			try
			{
				m_listener = new UdpClient(1414);
				var ep = new IPEndPoint(IPAddress.Any, 1414);

				while (!Abort)
				{
					try
					{
						byte[] buf = m_listener.Receive(ref ep);
						// No duplicate check: a server that replies twice is added twice.
						Servers.Add(ep.Address);

						if (ServerFound != null)
						{
							CRxErrorLogger.Info("Found remote server at {0}", ep.Address);
							ServerFound(ep);
						}
					}
					catch (Exception ex)
					{
						CRxErrorLogger.Error("Error trying to discover remote clients: {0} - {1}", ex.Message, ex.StackTrace);
						// Any receive failure, including the one caused by Close in OnTimeout,
						// ends the loop.
						Abort = true;
					}
				}
			}
			catch (Exception ex)
			{
				CRxErrorLogger.Error("Error in remote discovery {0} - {1}", ex.Message, ex.StackTrace);
			}
		}
	}
}
