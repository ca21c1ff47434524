/*
 * Maps each ProtocolEnum value to a multicast Callback<object> delegate, so code can subscribe to
 * protocol events and raise them. AddListener and RemoveListener combine or remove handlers under
 * a lock on the table, and a key is dropped once its last handler is gone. Invoke calls the
 * handlers with the argument and logs any exception through Unity instead of rethrowing it. UnInit
 * clears every subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IMSDK
{
    public static class EventListenerManager
    {
        private static Dictionary<ProtocolEnum, Delegate> mProtocolEventTable = new Dictionary<ProtocolEnum, Delegate>();
        public static void AddListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if(!mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Storing null first lets the next line combine onto it, because combining
                    // null with a handler yields just that handler.
                    mProtocolEventTable.Add(protocolEnum, null);
                }
                mProtocolEventTable[protocolEnum] = (Callback<object>)mProtocolEventTable[protocolEnum] + kHandler;
            }
        }
        public static void RemoveListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if(mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Removing a handler that is not in the chain leaves the delegate unchanged;
                    // removing the last one yields null, and the check below then deletes the key.
                    mProtocolEventTable[protocolEnum] = (Callback<object>)mProtocolEventTable[protocolEnum] - kHandler;
                    if (mProtocolEventTable[protocolEnum] == null)
                    {
                        mProtocolEventTable.Remove(protocolEnum);
                    }
                }
            }
        }
        public static void Invoke(ProtocolEnum protocolEnum,object arg1)
        {
            try
            {
                Delegate d;
                if (mProtocolEventTable.TryGetValue(protocolEnum, out d))
                {
                    Callback<object> callback = (Callback<object>)d;
                    if (callback != null)
                    {
                        // If one handler throws, the handlers after it in the chain do not run,
                        // and the exception is logged below.
                        callback(arg1);
                    }
                }
            }
            catch(Exception e)
            {
                Debug.LogException(e);
            }
        }
        public static void UnInit()
        {
            mProtocolEventTable.Clear();
        }
    }
}
