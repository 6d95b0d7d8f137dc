/*
 * Callback types for reporting each found server endpoint and discovery completion.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace Jalrono.Util.Net {
  public delegate void ServerFoundDelegate(IPEndPoint epServer);
  public delegate void ServerDiscoveryCompleteDelegate(Object sender);
}
