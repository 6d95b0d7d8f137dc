/*
 * Two event argument types: one wraps a ConnectionState, the other an Exception, each set once in
 * the constructor and exposed read-only.
 */
namespace Dalvavio.TcpLib
{
	using System;

	public class TcpServerEventArgs : EventArgs
	{
		protected ConnectionState connectionState;

		public ConnectionState ConnectionState
		{
			get { return connectionState; }
		}

		public TcpServerEventArgs(ConnectionState cs)
		{
			connectionState = cs;
		}
	}

	public class TcpLibApplicationExceptionEventArgs : EventArgs
	{
		protected Exception e;

		public Exception Exception
		{
			get { return e; }
		}

		public TcpLibApplicationExceptionEventArgs(Exception e)
		{
			this.e = e;
		}
	}
}
