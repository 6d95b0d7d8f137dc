namespace Dalvavio.TcpLib
{
	/// <summary>
	/// The connection a TcpServerEventArgs refers to.
	/// </summary>
	public class ConnectionState
	{
	}
}
