using UnityEngine;
using SimpleJson;
using System.Net;
using System.Net.Sockets;
using System;
using Pomelo.Protobuf;
using System.Threading;

namespace Pomelo.DotNetClient
{
    public sealed class ExceptionJsonObject : JsonObject
    {
        public Exception Exception { get; internal set; }
    }

    public class PomeloAsyncClient : PomeloClient
    {
        private Action<JsonObject> handshakeCallback_;
        public String IPV6ServerIP = "";

        public PomeloAsyncClient(string host, int port, Action<JsonObject> handshakeCallback, float timeOutSeconds, CMDebugState tState)
        {
            this.handshakeCallback_ = handshakeCallback;
            this.eventManager = new EventManager();
            debugState = tState;
            initClient(host, port, timeOutSeconds);
        }

        private void initClient(string host, int port, float timeOutSeconds)
        {
            if (debugState == CMDebugState.Cpp)
            {
                int isSu = IPV6Manager.connectSserver(host, port.ToString());
                if (isSu == 0)
                {
                    protocol = new Protocol(this, null, debugState);
                    protocol.start(null, handshakeCallback_);
                }
                else
                {
                    handshakeCallback_(new ExceptionJsonObject { Exception = new TimeoutException() });
                }
            }
            else
            {
                String ipV6 = "";
                AddressFamily addre = AddressFamily.InterNetwork;
                IPV6Manager.GetIpType(host, port.ToString(), out ipV6, out addre);
                IPV6ServerIP = ipV6;
#if !UNITY_WEBGL
                TimeOutSocket.TryConnect(new IPEndPoint(IPAddress.Parse(ipV6), port), addre, (int)(timeOutSeconds * 1000), onResult, debugState);
#endif
            }


        }

#if !UNITY_WEBGL
        private void onResult(Socket soc, Exception ex)
        {
            
            if (soc != null)
            {
                socket = soc;
                protocol = new Protocol(this, socket, debugState);  // initiate protocol here
                protocol.start(null, handshakeCallback_);
            }
            else
            {
                if (ex != null)
                {
                    Debug.Log("onResult:" + ex.ToString());
                }
                handshakeCallback_(new ExceptionJsonObject { Exception = new TimeoutException() });
            }
        }
#endif

        public void startRec()
        {
            if (socket != null && protocol != null)
            {
                protocol.startRec();
            }
        }

        public void startCPPRec()
        {
            if (protocol != null)
            {
                protocol.startCPPRec();
            }
        }

        public override void connect(Action<JsonObject> handshakeCallback)
        {
            this.handshakeCallback_ = handshakeCallback;
        }
    }

    /// <summary>
    /// http://stackoverflow.com/questions/33099641/socket-connect-takes-too-much-time
    /// </summary>
    internal class TimeOutSocket
    {
        private Exception socketexception;
        private ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        private Socket socket_;
        private Action<Socket, Exception> callBack_;
        private int timeoutMiliSecond_;

        // Each attempt has its own socket, callback and event: with these shared, an attempt begun while another was
        // still connecting took over the other's end (its callback ran twice, once with a socket not yet connected).
        public static void TryConnect(IPEndPoint remoteEndPoint, AddressFamily addressFamily, int timeoutMiliSecond, Action<Socket, Exception> callBack, CMDebugState tState)
        {
            new TimeOutSocket().tryConnect(remoteEndPoint, addressFamily, timeoutMiliSecond, callBack, tState);
        }

        private void tryConnect(IPEndPoint remoteEndPoint, AddressFamily addressFamily, int timeoutMiliSecond, Action<Socket, Exception> callBack, CMDebugState tState)
        {

            TimeoutObject.Reset();
            socketexception = null;
            callBack_ = callBack;
            timeoutMiliSecond_ = timeoutMiliSecond;
            if (addressFamily == AddressFamily.InterNetworkV6)
            {
                socket_ = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp); // Use the address family that was passed
            }
            else
            {
                socket_ = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); // Use the address family that was passed
            }
            if (tState == CMDebugState.Sync)
            {
                try
                {
                    socket_.Connect(remoteEndPoint);
                }
                catch (Exception ex)
                {
                    socketexception = ex;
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
                socket_.BeginConnect(remoteEndPoint.Address, remoteEndPoint.Port, CallBackMethod, socket_);

                ThreadPool.QueueUserWorkItem(new WaitCallback(threadWait));
            }

        }

        private void threadWait(object state)
        {
            if (TimeoutObject.WaitOne(timeoutMiliSecond_, false))
            {
                // When IsConnectionSuccessful == true, you have achieve connection rightly.
                // When IsConnectionSuccessful == false, there is a SocketException.
                if (!IsConnectionSuccessful)
                {
                    socket_.Close();
                    socket_ = null;
                }
            }
            else
            {
                socket_.Close();
                socket_ = null;
                socketexception = new TimeoutException();
            }
            if (callBack_ != null)
            {
                callBack_(socket_, socketexception);
            }
        }

        private bool IsConnectionSuccessful = false;
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                IsConnectionSuccessful = false;
                Socket socket = asyncresult.AsyncState as Socket;

                if (socket != null)
                {
                    socket.EndConnect(asyncresult);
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
                TimeoutObject.Set();
            }
            return;
        }
    }
}
