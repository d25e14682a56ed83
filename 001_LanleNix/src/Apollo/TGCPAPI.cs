// Stands in for Apollo's TGCPAPI: a plain TCP connection to the url it is given (tcp://host:port) that moves the client's packets as frames of a 4-byte big-endian length and the packet bytes, without encryption; the first frame names the account (open id and access token, UTF-8 lines), as TGCP's handshake does.
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Apollo
{
    /// <summary>
    /// One object serves one connection at a time and is used in this order: Create, then Init (or
    /// one of the create_and_init calls), then Start, then Update called repeatedly until it
    /// reports send-ready, and only then Send, Flush and Recv. Start, CloseConnection, Stop, Fini
    /// and Destroy all drop the socket together with any queued or buffered bytes.
    /// </summary>
    public class TGCPAPI
    {
        private const int FRAME_HEAD_SIZE = 4;
        private const int DEFAULT_BUFFER_SIZE = 64 * 1024;

        private bool _created;
        private bool _inited;
        /// <summary>
        /// Upper bound for both the outgoing queue (_sendCount) and the size of one incoming
        /// packet. Init overwrites it.
        /// </summary>
        private int _bufferSize = DEFAULT_BUFFER_SIZE;
        private byte[] _accessToken = new byte[0];
        private string _openID = string.Empty;

        private Socket _socket;
        private Task _connectTask;
        private bool _connected;
        private bool _peerClosed;

        private byte[] _sendData = new byte[0];
        /// <summary>
        /// Number of bytes at the front of _sendData that are still to be written. The array itself
        /// may be larger, because it only ever grows.
        /// </summary>
        private int _sendCount;
        private byte[] _recvData = new byte[0];
        /// <summary>
        /// Number of received bytes at the front of _recvData. They can hold several whole frames
        /// followed by part of the next one.
        /// </summary>
        private int _recvCount;
        /// <summary>
        /// Scratch array for each socket read. Pump copies the bytes read into _recvData, so this
        /// array never holds data between calls.
        /// </summary>
        private readonly byte[] _readChunk = new byte[8192];

        /// <summary>
        /// Set by Fail, so it describes the most recent failure, and GetTdrLastErrorString returns
        /// it. Successful calls leave it as it is.
        /// </summary>
        private string _lastError = string.Empty;

        public int Create()
        {
            _created = true;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// bufferSize bounds both the bytes waiting to be sent and the largest packet taken in.
        /// </summary>
        public int Init(int serviceID, ePlatformID platformID, ushort authType, eEncryptMethod encryptMethod, eKeyMaking keyMaking, int bufferSize)
        {
            if (!_created)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_INITED, "Init before Create");
            }
            // A size of 4 or less could not hold a frame head plus even one byte of packet. The
            // other Init arguments are ignored; no encryption or authentication is set up.
            if (bufferSize <= FRAME_HEAD_SIZE)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "buffer size " + bufferSize);
            }
            _bufferSize = bufferSize;
            _inited = true;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int create_and_init(int serviceID, byte[] appID, int appIDLen, int bufferSize, eAccountType accountType, ulong uin, byte[] accessToken, int accessTokenLen)
        {
            // The open id is left unchanged, so it stays empty on a new object unless
            // SetOpenIDAccount was called earlier.
            return CreateAndInit(bufferSize, accessToken, accessTokenLen);
        }

        public int create_and_init_string(int serviceID, byte[] appID, int appIDLen, int bufferSize, eAccountType accountType, string openID, byte[] accessToken, int accessTokenLen)
        {
            int ret = CreateAndInit(bufferSize, accessToken, accessTokenLen);
            if (ret == (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                _openID = openID ?? string.Empty;
            }
            return ret;
        }

        private int CreateAndInit(int bufferSize, byte[] accessToken, int accessTokenLen)
        {
            // The token is checked before Create and Init run, so a bad token leaves the object's
            // state unchanged. Only the first accessTokenLen bytes are copied, and later changes
            // to the caller's array have no effect here.
            if (accessToken == null || accessTokenLen < 0 || accessTokenLen > accessToken.Length)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "bad access token");
            }
            Create();
            int ret = Init(0, ePlatformID.TGCP_ANDROID, (ushort)eAuthType.TGCP_AUTH_NONE, eEncryptMethod.TGCP_ENCRYPT_METHOD_NONE, eKeyMaking.TGCP_KEY_MAKING_NONE, bufferSize);
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                return ret;
            }
            _accessToken = new byte[accessTokenLen];
            Array.Copy(accessToken, _accessToken, accessTokenLen);
            return ret;
        }

        public int SetOpenIDAccount(eAccountType accountType, string openID)
        {
            if (!_inited)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_INITED, "SetOpenIDAccount before init");
            }
            _openID = openID ?? string.Empty;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Accepted and ignored, because frames are sent without authentication or encryption.
        /// </summary>
        public int set_authtype(eAuthType authType)
        {
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int set_security_info(eEncryptMethod encryptMethod, eKeyMaking keyMaking, string dhP)
        {
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int set_refresh_token(byte[] refreshToken, int refreshTokenLen, int forceRefresh)
        {
            // The token is only checked for a valid length and is not stored or sent.
            if (refreshToken == null || refreshTokenLen < 0 || refreshTokenLen > refreshToken.Length)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "bad refresh token");
            }
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Starts connecting to tcp://host:port and returns at once; Update reports when the
        /// connection is up (send-ready) or failed (an error code).
        /// </summary>
        public int Start(string url)
        {
            if (!_inited)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_INITED, "Start before init");
            }
            Uri uri;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Scheme != "tcp" || uri.Port <= 0)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "bad url " + url);
            }
            // Drops any earlier connection and empties both buffers, so a restart begins with
            // fresh buffers. The account frame is queued again once the new connection is up.
            CloseSocket();
            try
            {
                _socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                _socket.NoDelay = true;
                // Returns without waiting. Connection failures that happen later show up in the
                // task and are reported by Update; only exceptions thrown right away land in the
                // catch below.
                _connectTask = _socket.ConnectAsync(uri.DnsSafeHost, uri.Port);
            }
            catch (Exception e)
            {
                CloseSocket();
                return Fail(TGCP_ERROR.TGCP_ERR_CONNECT_FAILED, e.Message);
            }
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Moves bytes both ways and reports what the caller may do now: send-ready while the
        /// connection is up and the send buffer has room, receivable while a whole packet waits.
        /// A failed connect, a broken connection or one the server closed (once its packets are
        /// read) gives an error code.
        /// </summary>
        public int Update(ref TGCPEvent tgcpEvent)
        {
            // The events are cleared on every call, including calls that return early, so a caller
            // reading them after a failure sees nothing set.
            tgcpEvent.event_num = 0;
            tgcpEvent.events = 0;
            if (_socket == null)
            {
                return (int)TGCP_ERROR.TGCP_SUCCESS;
            }
            if (!_connected)
            {
                if (!_connectTask.IsCompleted)
                {
                    return (int)TGCP_ERROR.TGCP_SUCCESS;
                }
                if (_connectTask.IsFaulted || _connectTask.IsCanceled)
                {
                    string reason = _connectTask.Exception != null ? _connectTask.Exception.GetBaseException().Message : "canceled";
                    CloseSocket();
                    return Fail(TGCP_ERROR.TGCP_ERR_CONNECT_FAILED, reason);
                }
                // From here on, Send and Receive return WouldBlock instead of waiting, which Pump
                // and WritePending rely on to stop their loops.
                _socket.Blocking = false;
                _connected = true;
                // Queued before any packet from the game can be, because Send refuses to queue
                // anything until _connected is true.
                QueueAccountFrame();
            }

            int ret = Pump();
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                return ret;
            }
            bool recvable = FrameLength() >= 0;
            // After the server closes the connection, packets it already sent can still be read
            // with Recv. The error comes only once no whole packet is left.
            if (_peerClosed && !recvable)
            {
                CloseSocket();
                return Fail(TGCP_ERROR.TGCP_ERR_PEER_CLOSED_CONNECTION, "closed by server");
            }
            // The event only means the queue has some room. A large packet can still be refused by
            // Send. For example, with 65536 bytes of room and 65000 queued, a 600-byte packet
            // needs 65604 and is refused.
            if (!_peerClosed && _sendCount < _bufferSize)
            {
                tgcpEvent.events |= (uint)eTGCPEvent.TGCP_EVENT_DATA_OUT;
                tgcpEvent.event_num++;
            }
            if (recvable)
            {
                tgcpEvent.events |= (uint)eTGCPEvent.TGCP_EVENT_DATA_IN;
                tgcpEvent.event_num++;
            }
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Queues one packet and writes what the socket takes within timeout milliseconds.
        /// </summary>
        public int Send(byte[] buffer, int length, int timeout)
        {
            if (buffer == null || length <= 0 || length > buffer.Length)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "bad send length " + length);
            }
            if (!_connected || _peerClosed)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_CONNECTED, "send while not connected");
            }
            // The size check counts the 4-byte head as well as the packet. A refused packet is not
            // queued, and the caller can try again after Flush or Update has written some bytes.
            if (_sendCount + FRAME_HEAD_SIZE + length > _bufferSize)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_SEND_FAILTURE, "send buffer full");
            }
            QueueFrame(buffer, length);

            int ret = WritePending();
            // Waits for the socket to accept writes at most once. Poll takes microseconds, so the
            // timeout is multiplied by 1000.
            if (ret == (int)TGCP_ERROR.TGCP_SUCCESS && _sendCount > 0 && timeout > 0 && _socket.Poll(timeout * 1000, System.Net.Sockets.SelectMode.SelectWrite))
            {
                ret = WritePending();
            }
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                return ret;
            }
            // -25 means the packet is queued and will be written by Flush or Update. It must not
            // be sent again.
            return _sendCount > 0 ? (int)TGCP_ERROR.TGCP_ERR_SEND_UNCOMPLETED : (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Writes what the socket takes of the queued bytes; what is left goes out on Update.
        /// </summary>
        public int Flush()
        {
            if (!_connected)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_CONNECTED, "flush while not connected");
            }
            int ret = WritePending();
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                return ret;
            }
            return _sendCount > 0 ? (int)TGCP_ERROR.TGCP_ERR_SEND_UNCOMPLETED : (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Takes the next whole packet into buffer (length is its room on entry) and sets length to
        /// the packet's size; length is 0 when none arrived within timeout milliseconds, or when the
        /// packet does not fit (it then stays queued).
        /// </summary>
        public int Recv(byte[] buffer, ref int length, int timeout)
        {
            if (buffer == null)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "null receive buffer");
            }
            if (!_connected)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_NOT_CONNECTED, "receive while not connected");
            }
            int frame = FrameLength();
            // When no whole packet is buffered yet, waits at most once for data to arrive and then
            // reads whatever has arrived. A timeout of 0 only looks at what is already buffered.
            if (frame < 0 && timeout > 0 && !_peerClosed && _socket.Poll(timeout * 1000, System.Net.Sockets.SelectMode.SelectRead))
            {
                int ret = Pump();
                if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
                {
                    return ret;
                }
                frame = FrameLength();
            }
            if (frame < 0)
            {
                length = 0;
                return (int)TGCP_ERROR.TGCP_SUCCESS;
            }
            // A packet that does not fit is left in the buffer, so a later call with a larger
            // buffer can still take it.
            if (frame > buffer.Length || frame > length)
            {
                length = 0;
                return Fail(TGCP_ERROR.TGCP_ERR_SHORT_BUF_FOR_READ, "packet of " + frame + " bytes");
            }
            Array.Copy(_recvData, FRAME_HEAD_SIZE, buffer, 0, frame);
            // Moves the bytes that follow this packet to the front of the buffer. For example,
            // with 110 bytes buffered and a 100-byte packet, 104 bytes are removed and 6 are left
            // as the start of the next head.
            Consume(ref _recvData, ref _recvCount, FRAME_HEAD_SIZE + frame);
            length = frame;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Copies the access token given at init into buffer and sets size to its length.
        /// </summary>
        public int GetAccessToken(byte[] buffer, ref int size)
        {
            // On entry, size gives the room in buffer; on return it holds the length of the token.
            if (buffer == null || size < _accessToken.Length || buffer.Length < _accessToken.Length)
            {
                return Fail(TGCP_ERROR.TGCP_ERR_INVALID_ARGUMENT, "token buffer too small");
            }
            Array.Copy(_accessToken, buffer, _accessToken.Length);
            size = _accessToken.Length;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// There is no server queue in front of the connection, so the place is always empty.
        /// </summary>
        public QueueNotify GetQueue()
        {
            return new QueueNotify();
        }

        /// <summary>
        /// The server gives no stop reason over a plain connection; 0 says none.
        /// </summary>
        public int GetServerStopReason()
        {
            return 0;
        }

        public string GetTdrLastErrorString()
        {
            return _lastError;
        }

        public int CloseConnection()
        {
            CloseSocket();
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int Stop()
        {
            CloseSocket();
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int Fini()
        {
            CloseSocket();
            // Start needs Init again after this, and after Destroy it also needs Create, since
            // Init refuses to run before Create.
            _inited = false;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        public int Destroy()
        {
            CloseSocket();
            _inited = false;
            _created = false;
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// The account goes first, before any packet of the game's: the open id and the access
        /// token as two UTF-8 lines.
        /// </summary>
        private void QueueAccountFrame()
        {
            // The open id is followed by a newline and the raw token bytes. Only the open id line
            // is encoded here; the token is copied as given.
            byte[] openID = System.Text.Encoding.UTF8.GetBytes(_openID + "\n");
            byte[] account = new byte[openID.Length + _accessToken.Length];
            Array.Copy(openID, account, openID.Length);
            Array.Copy(_accessToken, 0, account, openID.Length, _accessToken.Length);
            QueueFrame(account, account.Length);
        }

        private void QueueFrame(byte[] data, int length)
        {
            EnsureCapacity(ref _sendData, _sendCount + FRAME_HEAD_SIZE + length);
            // Writes the length big-endian. For example, a packet of 300 bytes (0x012C) gets the
            // head bytes 0, 0, 1, 44.
            _sendData[_sendCount] = (byte)(length >> 24);
            _sendData[_sendCount + 1] = (byte)(length >> 16);
            _sendData[_sendCount + 2] = (byte)(length >> 8);
            _sendData[_sendCount + 3] = (byte)length;
            Array.Copy(data, 0, _sendData, _sendCount + FRAME_HEAD_SIZE, length);
            _sendCount += FRAME_HEAD_SIZE + length;
        }

        /// <summary>
        /// Writes any queued bytes first, then reads until the socket has nothing more, the server
        /// closes the connection, or an error occurs.
        /// </summary>
        private int Pump()
        {
            int ret = WritePending();
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                return ret;
            }
            while (!_peerClosed)
            {
                SocketError error;
                int read = _socket.Receive(_readChunk, 0, _readChunk.Length, SocketFlags.None, out error);
                if (error == SocketError.WouldBlock)
                {
                    break;
                }
                if (error != SocketError.Success)
                {
                    CloseSocket();
                    return Fail(TGCP_ERROR.TGCP_ERR_NETWORK_EXCEPTION, "receive: " + error);
                }
                // A read of 0 bytes means the server closed the connection in an orderly way. The
                // bytes already buffered are kept so Recv can still take them.
                if (read == 0)
                {
                    _peerClosed = true;
                    break;
                }
                EnsureCapacity(ref _recvData, _recvCount + read);
                Array.Copy(_readChunk, 0, _recvData, _recvCount, read);
                _recvCount += read;
            }
            // A head with an impossible size can never be completed by reading more, so the
            // connection is closed rather than waiting for more bytes forever.
            if (FrameLength() == int.MaxValue)
            {
                CloseSocket();
                return Fail(TGCP_ERROR.TGCP_ERR_NETWORK_EXCEPTION, "packet larger than the buffer of " + _bufferSize + " bytes");
            }
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        private int WritePending()
        {
            while (_sendCount > 0)
            {
                SocketError error;
                // The socket may accept only part of the queued bytes. Consume drops just the
                // bytes that were written and keeps the rest in order.
                int written = _socket.Send(_sendData, 0, _sendCount, SocketFlags.None, out error);
                // WouldBlock means the socket cannot take more bytes right now. The remaining
                // bytes stay queued for the next Flush, Send or Update.
                if (error == SocketError.WouldBlock)
                {
                    break;
                }
                if (error != SocketError.Success)
                {
                    CloseSocket();
                    return Fail(TGCP_ERROR.TGCP_ERR_NETWORK_EXCEPTION, "send: " + error);
                }
                Consume(ref _sendData, ref _sendCount, written);
            }
            return (int)TGCP_ERROR.TGCP_SUCCESS;
        }

        /// <summary>
        /// Size of the first packet waiting in the receive buffer, or -1 while it is incomplete. A
        /// head larger than the buffer size (or past int range) reads as int.MaxValue.
        /// </summary>
        private int FrameLength()
        {
            if (_recvCount < FRAME_HEAD_SIZE)
            {
                return -1;
            }
            // A first head byte of 0x80 or above makes the value negative. That reads as
            // int.MaxValue, just like a size larger than _bufferSize, and Pump then closes the
            // connection.
            int frame = (_recvData[0] << 24) | (_recvData[1] << 16) | (_recvData[2] << 8) | _recvData[3];
            if (frame < 0 || frame > _bufferSize)
            {
                return int.MaxValue;
            }
            // Returns -1 until the head and all of its packet bytes have arrived. For example, a
            // 100-byte packet needs 104 bytes buffered.
            return _recvCount >= FRAME_HEAD_SIZE + frame ? frame : -1;
        }

        private void CloseSocket()
        {
            if (_socket != null)
            {
                try
                {
                    // Errors from closing are ignored, so the state below is always reset.
                    _socket.Close();
                }
                catch (Exception)
                {
                }
            }
            _socket = null;
            _connectTask = null;
            _connected = false;
            _peerClosed = false;
            // Any bytes still queued or received are discarded along with the connection.
            _sendCount = 0;
            _recvCount = 0;
        }

        private int Fail(TGCP_ERROR error, string reason)
        {
            _lastError = error + ": " + reason;
            return (int)error;
        }

        private static void EnsureCapacity(ref byte[] data, int size)
        {
            if (data.Length < size)
            {
                // The array grows to at least double its size, so repeated small frames do not
                // cause an allocation each time. For example, 8 bytes needing 12 grow to 16.
                byte[] grown = new byte[Math.Max(size, data.Length * 2)];
                Array.Copy(data, grown, data.Length);
                data = grown;
            }
        }

        private static void Consume(ref byte[] data, ref int count, int used)
        {
            // Array.Copy copies overlapping ranges of the same array correctly, so the remaining
            // bytes can be moved to the front in place.
            Array.Copy(data, used, data, 0, count - used);
            count -= used;
        }
    }
}
