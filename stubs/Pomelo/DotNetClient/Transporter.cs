// Stand-in for the Pomelo .NET client library's missing core: the transport, which frames packages and moves them over the socket (or IPV6Manager's native socket).
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// A package is [type:1][body length:3, big-endian][body]. Received bytes are cut into packages and each is
    /// handed to onPackage; the end of the connection (other than by close()) goes to onClosed once.
    /// Receiving runs either on a background thread (startThread) or when polled (poll, pollNative).
    /// </summary>
    internal sealed class Transporter
    {
        public const int HeadLength = 4;
        public const int MaxBodyLength = 0xFFFFFF;

        private readonly Socket socket_;
        private readonly Action<PackageType, byte[]> onPackage_;
        private readonly Action<Exception> onClosed_;
        private readonly object sendLock_ = new object();
        private readonly object closeLock_ = new object();
        private readonly byte[] buffer_ = new byte[8192];
        private readonly byte[] head_ = new byte[HeadLength];
        private int headRead_;
        private byte[] body_;
        private int bodyRead_;
        private TransportState readState_ = TransportState.readHead;   // used by the receiving side only
        private volatile bool closed_;

        /// <summary>socket is null on the native (Cpp) path, which goes through IPV6Manager.</summary>
        public Transporter(Socket socket, Action<PackageType, byte[]> onPackage, Action<Exception> onClosed)
        {
            socket_ = socket;
            onPackage_ = onPackage;
            onClosed_ = onClosed;
        }

        public bool isClosed
        {
            get { return closed_; }
        }

        public void send(PackageType type, byte[] body)
        {
            int length = body == null ? 0 : body.Length;
            if (length > MaxBodyLength)
            {
                throw new ArgumentException("Pomelo: a package body is limited to " + MaxBodyLength + " bytes");
            }
            byte[] package = new byte[HeadLength + length];
            package[0] = (byte)type;
            package[1] = (byte)(length >> 16);
            package[2] = (byte)(length >> 8);
            package[3] = (byte)length;
            if (length > 0)
            {
                Buffer.BlockCopy(body, 0, package, HeadLength, length);
            }
            lock (sendLock_)
            {
                if (closed_)
                {
                    throw new ObjectDisposedException("Pomelo transport");
                }
                if (socket_ == null)
                {
                    IPV6Manager.sendData(package, package.Length);
                    return;
                }
                int sent = 0;
                while (sent < package.Length)
                {
                    sent += socket_.Send(package, sent, package.Length - sent, SocketFlags.None);
                }
            }
        }

        /// <summary>Receives on a background thread until the connection ends.</summary>
        public void startThread()
        {
            var thread = new Thread(readLoop);
            thread.IsBackground = true;
            thread.Name = "Pomelo receive";
            thread.Start();
        }

        /// <summary>Takes what the socket holds now, without blocking.</summary>
        public void poll()
        {
            try
            {
                while (!closed_ && socket_.Poll(0, SelectMode.SelectRead))
                {
                    if (!receiveOnce())
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                lost(e);
            }
        }

        /// <summary>Takes what the native socket holds now.</summary>
        public void pollNative()
        {
            while (!closed_)
            {
                int length;
                IntPtr data = IPV6Manager.recvData(out length);
                if (data == IntPtr.Zero || length <= 0)
                {
                    return;
                }
                byte[] bytes = new byte[length];
                Marshal.Copy(data, bytes, 0, length);
                feed(bytes, length);
            }
        }

        /// <summary>Ends the connection; the receive thread stops and onClosed is not called.</summary>
        public void close()
        {
            lock (closeLock_)
            {
                if (closed_)
                {
                    return;
                }
                closed_ = true;
            }
            if (socket_ == null)
            {
                IPV6Manager.closeConnect();
                return;
            }
            try
            {
                socket_.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            socket_.Close();
        }

        private void readLoop()
        {
            try
            {
                while (!closed_ && receiveOnce())
                {
                }
            }
            catch (Exception e)
            {
                lost(e);
            }
        }

        /// <summary>One Receive into the framing; false when the server closed the connection.</summary>
        private bool receiveOnce()
        {
            int count = socket_.Receive(buffer_);
            if (count <= 0)
            {
                lost(new SocketException((int)SocketError.ConnectionReset));
                return false;
            }
            feed(buffer_, count);
            return true;
        }

        private void lost(Exception reason)
        {
            if (!closed_)
            {
                onClosed_(reason);
            }
        }

        private void feed(byte[] data, int count)
        {
            int offset = 0;
            while (offset < count && !closed_)
            {
                if (readState_ == TransportState.readHead)
                {
                    int n = Math.Min(HeadLength - headRead_, count - offset);
                    Buffer.BlockCopy(data, offset, head_, headRead_, n);
                    headRead_ += n;
                    offset += n;
                    if (headRead_ == HeadLength)
                    {
                        body_ = new byte[(head_[1] << 16) | (head_[2] << 8) | head_[3]];
                        bodyRead_ = 0;
                        readState_ = TransportState.readBody;
                    }
                }
                else
                {
                    int n = Math.Min(body_.Length - bodyRead_, count - offset);
                    Buffer.BlockCopy(data, offset, body_, bodyRead_, n);
                    bodyRead_ += n;
                    offset += n;
                }
                if (readState_ == TransportState.readBody && bodyRead_ == body_.Length)
                {
                    byte[] body = body_;
                    headRead_ = 0;
                    body_ = null;
                    readState_ = TransportState.readHead;
                    onPackage_((PackageType)head_[0], body);
                }
            }
        }
    }
}
