// Stands in for the PVP ping address the game server hands out: a UDP echo on 127.0.0.1, on the game server's port number.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public partial class GameServer
{
    private UdpClient pingSocket;
    private Thread pingThread;

    /// <summary>The address the client's UDP ping is sent to, as FPVPManger reads it.</summary>
    internal string PingAddress
    {
        get { return "udp://127.0.0.1:" + port; }
    }

    private void StartPing()
    {
        pingSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        pingThread = new Thread(PingLoop);
        pingThread.IsBackground = true;
        pingThread.Name = "GameServer ping:" + port;
        pingThread.Start(pingSocket);
    }

    private void StopPing()
    {
        pingSocket.Close();
        pingThread.Join();
        pingSocket = null;
        pingThread = null;
    }

    /// <summary>Each ping comes back as it was sent: the client reads its own send time from it.</summary>
    private void PingLoop(object state)
    {
        UdpClient socket = (UdpClient)state;
        while (true)
        {
            try
            {
                IPEndPoint from = null;
                byte[] ping = socket.Receive(ref from);
                socket.Send(ping, ping.Length, from);
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode != SocketError.ConnectionReset)
                {
                    return;
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }
    }
}
