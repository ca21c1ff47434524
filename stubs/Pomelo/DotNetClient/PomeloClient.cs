// Stand-in for the Pomelo .NET client library's missing core: PomeloClient, the base of the game's PomeloAsyncClient (which connects and makes the Protocol).
using System;
using System.Net.Sockets;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// A Pomelo client over one connection. The subclass sets the fields: eventManager first, then socket and
    /// protocol once connected, and starts the handshake. The callbacks run as Protocol describes: on the
    /// receive thread in ASync mode, inside startRec()/startCPPRec() in Sync and Cpp mode.
    /// </summary>
    public abstract class PomeloClient
    {
        protected EventManager eventManager;
        protected Socket socket;
        protected Protocol protocol;
        protected CMDebugState debugState;

        private volatile bool disconnected_;

        /// <summary>
        /// Raised once when a connection that finished its handshake ends without disconnect(): closed by the
        /// server, kicked, no heartbeat within the timeout, or a socket error. The argument is the cause. Requests
        /// still waiting get an ExceptionJsonObject first.
        /// </summary>
        public event Action<Exception> disconnected;

        public abstract void connect(Action<JsonObject> handshakeCallback);

        /// <summary>
        /// Sends a request; action gets the server's response body. If the connection ends first, or is not
        /// open, action gets an ExceptionJsonObject.
        /// </summary>
        public void request(string route, JsonObject msg, Action<JsonObject> action)
        {
            openProtocol().request(route, msg, action);
        }

        /// <summary>Adds a handler for the messages the server pushes on route.</summary>
        public void on(string route, Action<JsonObject> action)
        {
            eventManager.addOnEvent(route, action);
        }

        /// <summary>
        /// Closes the connection, or drops it as soon as a connect still running succeeds. No callback runs after
        /// this, and requests still waiting get no answer.
        /// </summary>
        public void disconnect()
        {
            disconnected_ = true;
            if (protocol != null)
            {
                protocol.close();
            }
            if (eventManager != null)
            {
                eventManager.clear();
            }
        }

        internal bool isDisconnected
        {
            get { return disconnected_; }
        }

        internal EventManager events
        {
            get { return eventManager; }
        }

        internal void onConnectionLost(Exception reason)
        {
            Action<Exception> handler = disconnected;
            if (handler != null && !disconnected_)
            {
                handler(reason);
            }
        }

        private Protocol openProtocol()
        {
            if (protocol == null)
            {
                throw new InvalidOperationException("Pomelo: the client is not connected");
            }
            return protocol;
        }
    }
}
