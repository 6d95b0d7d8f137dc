/*
 * Exception type that carries only a message; it adds no fields or behavior of its own.
 */
namespace Dalvavio.TcpLib
{
	using System;

	public class TcpLibException : ApplicationException
	{
		public TcpLibException(String msg) : base(msg)
		{
		}
	}
}
