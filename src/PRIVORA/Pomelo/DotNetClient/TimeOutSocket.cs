/*
 * Connects a TCP socket to one endpoint and hands the socket, or null and an exception, to a
 * callback. Sync mode blocks in Connect and ignores the timeout. ASync mode starts BeginConnect,
 * and a thread-pool item waits on an event that the connect completion sets. If the wait times
 * out, the socket is closed and a TimeoutException is reported. The callback then runs on that
 * pool thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace PRIVORA.Pomelo.DotNetClient
{
    class TimeOutSocket
    {
        /// <summary>
        /// Null on success; otherwise it holds the connect failure or the timeout.
        /// </summary>
        private Exception socketexception;
        /// <summary>
        /// Written by CallBackMethod and read by threadWait only after the event has been
        /// signalled.
        /// </summary>
        private bool IsConnectionSuccessful = false;
        private Socket socket_;
        private Action<Socket, Exception> callBack_;
        private int timeoutMiliSecond_;
        private readonly ManualResetEvent TimeoutObject = new ManualResetEvent(false);

        // Each attempt has its own socket, callback and event: with these shared, an attempt begun while another was
        // still connecting took over the other's end (its callback ran twice, once with a socket not yet connected).
        /// <summary>
        /// Attempts to connect to a remote endpoint with a timeout.
        /// </summary>
        /// <param name="remoteEndPoint">The remote endpoint to connect to.</param>
        /// <param name="timeoutMiliSecond">Timeout in milliseconds.</param>
        public static void TryConnect(IPEndPoint remoteEndPoint, AddressFamily addressFamily, int timeoutMiliSecond, Action<Socket, Exception> callBack, CMDebugState tState)
        {
            new TimeOutSocket().tryConnect(remoteEndPoint, addressFamily, timeoutMiliSecond, callBack, tState);
        }

        private void tryConnect(IPEndPoint remoteEndPoint, AddressFamily addressFamily, int timeoutMiliSecond, Action<Socket, Exception> callBack, CMDebugState tState)
        {
            // Reset event to initial state.
            TimeoutObject.Reset();
            // A fresh instance serves each attempt, so this and the Reset above only state the
            // starting condition explicitly.
            socketexception = null;

            callBack_ = callBack;
            timeoutMiliSecond_ = timeoutMiliSecond;

			// The socket family must match the endpoint's address, or the connect fails.
			if (addressFamily == AddressFamily.InterNetworkV6)
			{
				socket_ = new Socket(System.Net.Sockets.AddressFamily.InterNetworkV6, System.Net.Sockets.SocketType.Stream, 
					System.Net.Sockets.ProtocolType.Tcp);
			}
			else
			{
				// Create socket.
				socket_ = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream,
					System.Net.Sockets.ProtocolType.Tcp);
			}

            // For any state other than Sync or ASync, no connect is made and the callback is never
            // invoked.
            if (tState == CMDebugState.Sync)
            {
                try
                {
                    socket_.Connect(remoteEndPoint);
                }
                catch (Exception e)
                {
                    socketexception = e;
                    socket_.Close();
                    socket_ = null;
                }
                if (callBack_ != null)
                {
                    callBack_(socket_, socketexception);
                }
            }
            else if (tState == CMDebugState.ASync)
            {
                // Start an asynchronous connect operation.
                socket_.BeginConnect(remoteEndPoint.Address, remoteEndPoint.Port,
                    CallBackMethod, socket_);

                // Waiting on a pool thread keeps the caller from blocking for the timeout.
                ThreadPool.QueueUserWorkItem(threadWait);
            }
        }

        private void threadWait(System.Object state)
        {
            // A true result means the completion callback signalled in time, whether the connect
            // succeeded or failed.
            if (TimeoutObject.WaitOne(timeoutMiliSecond_, false))
            {
                // The completion ran but failed; socketexception already holds its exception.
                if (!IsConnectionSuccessful)
                {
                    socket_.Close();
                    socket_ = null;
                }
            }
            else
            {
                // On timeout, the socket is closed and the caller receives null with a
                // TimeoutException.
                socket_.Close();
                socket_ = null;
                socketexception = new TimeoutException();
            }
            if (callBack_ != null)
            {
                callBack_(socket_, socketexception);
            }
        }

        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                IsConnectionSuccessful = false;
                // AsyncState is the socket passed to BeginConnect.
                Socket tcpclient = asyncresult.AsyncState as Socket;

                if (tcpclient != null)
                {
                    tcpclient.EndConnect(asyncresult);
                    IsConnectionSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                socketexception = ex;
            }
            finally
            {
                // Signalling in finally wakes the waiter on failure too, so a refused connect is
                // reported before the timeout runs out.
                TimeoutObject.Set();
            }
        }
    }
}
