// Stand-in for the Pomelo .NET client library's missing core: the callbacks of one client, the request callbacks by request id and the push handlers by route.
using System;
using System.Collections.Generic;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// Safe to use from several threads: in ASync mode the receive thread takes callbacks while the game adds them.
    /// It only stores them; Protocol invokes them.
    /// </summary>
    public class EventManager
    {
        private readonly object lock_ = new object();
        private readonly Dictionary<uint, Action<JsonObject>> callbacks_ = new Dictionary<uint, Action<JsonObject>>();
        private readonly Dictionary<string, List<Action<JsonObject>>> onEvents_ = new Dictionary<string, List<Action<JsonObject>>>();

        internal void addCallback(uint id, Action<JsonObject> callback)
        {
            lock (lock_)
            {
                callbacks_[id] = callback;
            }
        }

        /// <summary>Removes and returns the callback of a request, or null.</summary>
        internal Action<JsonObject> takeCallback(uint id)
        {
            lock (lock_)
            {
                Action<JsonObject> callback;
                if (callbacks_.TryGetValue(id, out callback))
                {
                    callbacks_.Remove(id);
                }
                return callback;
            }
        }

        /// <summary>Removes and returns the callbacks of all requests still waiting, in request order.</summary>
        internal List<Action<JsonObject>> takeAllCallbacks()
        {
            lock (lock_)
            {
                var ids = new List<uint>(callbacks_.Keys);
                ids.Sort();
                var callbacks = new List<Action<JsonObject>>(ids.Count);
                foreach (uint id in ids)
                {
                    callbacks.Add(callbacks_[id]);
                }
                callbacks_.Clear();
                return callbacks;
            }
        }

        internal void addOnEvent(string route, Action<JsonObject> handler)
        {
            lock (lock_)
            {
                List<Action<JsonObject>> handlers;
                if (!onEvents_.TryGetValue(route, out handlers))
                {
                    handlers = new List<Action<JsonObject>>();
                    onEvents_[route] = handlers;
                }
                handlers.Add(handler);
            }
        }

        /// <summary>A copy of the handlers of a push route, empty when there are none.</summary>
        internal List<Action<JsonObject>> getOnEvents(string route)
        {
            lock (lock_)
            {
                List<Action<JsonObject>> handlers;
                return onEvents_.TryGetValue(route, out handlers) ? new List<Action<JsonObject>>(handlers) : new List<Action<JsonObject>>();
            }
        }

        internal void clear()
        {
            lock (lock_)
            {
                callbacks_.Clear();
                onEvents_.Clear();
            }
        }
    }
}
