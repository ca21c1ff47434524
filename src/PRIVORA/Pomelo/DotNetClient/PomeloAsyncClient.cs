/*
 * Opens the connection as soon as the client is constructed and reports the outcome through one
 * stored handshake callback. In the Cpp debug state a native connect is made and a Protocol runs
 * without a managed socket. Otherwise the host is resolved and TimeOutSocket connects, and then
 * onResult either starts the Protocol on the new socket or passes the callback an
 * ExceptionJsonObject.
 */
using System;
using System.Net.Sockets;
using System.Net;


namespace PRIVORA.Pomelo.DotNetClient
{
    /// <summary>
    /// Failure value for the handshake callback, so a receiver can tell a failed connect from a
    /// handshake reply by its type.
    /// </summary>
    public sealed class ExceptionJsonObject : SimpleJson.JsonObject
    {
        public Exception Exception { get; internal set; }
    }

    public class PomeloAsyncClient : PomeloClient
    {
        private Action<SimpleJson.JsonObject> handshakeCallback_;
        public string IPV6ServerIP = "";
        /// <summary>
        /// Construct a pomelo client.
        /// </summary>
        /// <param name="host">
        /// Server's hostname.
        /// </param>
        /// <param name="port">
        /// Server's port.
        /// </param>
        public PomeloAsyncClient(String host, int port, Action<SimpleJson.JsonObject> handshakeCallback, float timeOutSeconds, CMDebugState tState)
        {
            // Must be stored before initClient, because the Cpp and Sync paths can invoke it
            // before the constructor returns.
            handshakeCallback_ = handshakeCallback;
            eventManager = new EventManager();
            debugState = tState;

            initClient(host, port, timeOutSeconds);
        }

        private void initClient(String host, int port, float timeOutSeconds)
        {
            if (debugState == CMDebugState.Cpp)
            {
                // Zero means connected; any other result is reported as a TimeoutException.
                if (IPV6Manager.connectSserver(host, port.ToString()) == 0)
                {
                    protocol = new Protocol(this, null, debugState);
                    protocol.start(null, handshakeCallback_);
                }
                else
                {
                    handshakeCallback_(new ExceptionJsonObject() { Exception = new TimeoutException() });
                }
                return;
            }

            String ipv6;
            AddressFamily addressFamily = AddressFamily.InterNetwork;
            IPV6Manager.GetIpType(host, port.ToString(), out ipv6, out addressFamily);
            // In the Cpp path this is never assigned and stays empty.
            IPV6ServerIP = ipv6;
            // For example, 2.5 seconds becomes 2500 ms; the cast truncates, so values under 1 ms
            // become 0.
            TimeOutSocket.TryConnect(new IPEndPoint(System.Net.IPAddress.Parse(ipv6), port), addressFamily, (int)(timeOutSeconds * 1000), onResult, debugState);
        }

        private void onResult(System.Net.Sockets.Socket soc, Exception ex)
        {
            if (soc != null)
            {
                // The socket is stored before the Protocol is built, so startRec and
                // stopHeartBeatTest pass their null checks.
                socket = soc;
                protocol = new Protocol(this, socket, debugState);
                protocol.start(null, handshakeCallback_);
            }
            else
            {
                if (ex != null)
                {
                    UnityEngine.Debug.Log("onResult:" + ex.ToString());
                }
                handshakeCallback_(new ExceptionJsonObject() { Exception = ex });
            }
        }

        /// <summary>
        /// 仅用于IPV6压力测试
        /// </summary>
        public void startRec()
        {
            if (socket == null || protocol == null)
                return;

            protocol.startRec();
        }
        /// <summary>
        /// 仅用于IPV6压力测试
        /// </summary>
        public void stopHeartBeatTest()
        {
            if (socket == null || protocol == null)
                return;

            protocol.stopHeartBeatTest();
        }

        /// <summary>
        /// 仅用于IPV6压力测试
        /// </summary>
        public void startCPPRec()
        {
            // Only protocol is checked, because the Cpp path starts a Protocol with no socket.
            if (protocol == null)
                return;

            protocol.startCPPRec();
        }

        /// <summary>
        /// Connect method
        /// </summary>
        /// <param name="handshakeCallback">
        /// When server response hand shake, invoke this callback.
        /// </param>
        public override void connect(Action<SimpleJson.JsonObject> handshakeCallback)
        {
            // Only swaps the stored callback. It takes effect only if a failure path or onResult
            // reads the field after this call, such as a pending ASync connect.
            handshakeCallback_ = handshakeCallback;
        }

    }
}
