/*
 * A trace listener that sends each message as a UDP datagram to port 6767 on localhost.
 */
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.Security;
using System.Net;
using System.Security.Permissions;

namespace FreeFlow.Client
{
	public class UdpXmlDebugger : TraceListener
	{
		public override void WriteLine(string message)
		{
			Write(message);
		}

		public override void Write(string message)
		{
			SendMessage(message);
		}

		public static void SendMessage(string message)
		{
			if (message != null)
			{
				// UTF-16 uses two bytes per char, so 32000 chars give at most 64000 bytes. That
				// fits in one UDP datagram.
				if (message.Length > 32000) message = message.Substring(0, 32000);
				using (UdpClient udp = new UdpClient())
				{
					UnicodeEncoding encoding = new UnicodeEncoding();
					byte[] bytes = encoding.GetBytes(message);
					// Without DNS permission, the message is dropped silently.
					if (SecurityManager.IsGranted(new DnsPermission(PermissionState.Unrestricted)))
					{
						udp.Send(bytes, bytes.Length, "localhost", 6767);
					}
				}
			}
		}
	}
}
