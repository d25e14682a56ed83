// Stands in for the framing of the game's server connections (the game server's and the match server's): each frame is a 4-byte big-endian length and the bytes, a CSPKG after the first.
using System;
using System.IO;
using System.Net.Sockets;
using protocol;
using tsf4g_tdr_csharp;

/// <summary>
/// One client connection's frames: read on the connection's own thread, sent from any (sends are
/// locked). A send to a connection that has closed is dropped; its reader ends the session.
/// </summary>
public class PacketStream
{
    private const int MAX_FRAME = 1024 * 1024 * 2;

    private readonly NetworkStream stream;
    private readonly object sendLock = new object();
    private readonly CSPKG recvPkg = new CSPKG();
    private readonly CSPKG sendPkg = new CSPKG();
    private byte[] sendBuffer = new byte[65536 + 64];

    public PacketStream(Socket socket)
    {
        socket.NoDelay = true;
        stream = new NetworkStream(socket, true);
    }

    public void Close()
    {
        stream.Close();
    }

    /// <summary>
    /// The next frame's bytes, or null once the client has closed the connection.
    /// </summary>
    public byte[] ReadFrame()
    {
        byte[] head = ReadExactly(4);
        if (head == null)
        {
            return null;
        }
        int length = 0;
        new TdrReadBuf(ref head, head.Length).readInt32(ref length);
        if (length < 0 || length > MAX_FRAME)
        {
            throw new InvalidDataException("frame of " + length + " bytes");
        }
        return ReadExactly(length);
    }

    private byte[] ReadExactly(int count)
    {
        byte[] data = new byte[count];
        int read = 0;
        while (read < count)
        {
            int got = stream.Read(data, read, count - read);
            if (got == 0)
            {
                return null;
            }
            read += got;
        }
        return data;
    }

    /// <summary>
    /// A frame's CSPKG: its message id, sequence and body.
    /// </summary>
    public CSMsgBody Unpack(byte[] frame, out ushort msgID, out uint seq)
    {
        int used = 0;
        TdrError.ErrorType ret = recvPkg.unpack(ref frame, frame.Length, ref used, 0);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            throw new InvalidDataException("bad packet: " + ret);
        }
        msgID = recvPkg.stHead.wMsgID;
        seq = recvPkg.stHead.dwSeq;
        CSMsgBody body = new CSMsgBody();
        ret = body.unpack(msgID, ref recvPkg.szBodyBuffer, (int)recvPkg.stHead.dwBodyLen, ref used, 0);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            throw new InvalidDataException("bad body of " + (MsgID)msgID + ": " + ret);
        }
        return body;
    }

    public void Send(ushort msgID, uint seq, tsf4g_csharp_interface msg)
    {
        lock (sendLock)
        {
            int bodyLen = 0;
            TdrError.ErrorType ret = msg.pack(ref sendPkg.szBodyBuffer, sendPkg.szBodyBuffer.Length, ref bodyLen, 0);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                throw new InvalidOperationException("packing " + (MsgID)msgID + ": " + ret);
            }
            sendPkg.stHead.wMsgID = msgID;
            sendPkg.stHead.dwSeq = seq;
            sendPkg.stHead.dwBodyLen = (uint)bodyLen;
            // The frame's length goes before the package, written once the package is packed.
            TdrWriteBuf frame = new TdrWriteBuf(ref sendBuffer, sendBuffer.Length);
            frame.reserve(4);
            ret = sendPkg.pack(ref frame, 0);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                throw new InvalidOperationException("packing the head of " + (MsgID)msgID + ": " + ret);
            }
            frame.writeUInt32((uint)(frame.getUsedSize() - 4), 0);
            try
            {
                stream.Write(sendBuffer, 0, frame.getUsedSize());
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
