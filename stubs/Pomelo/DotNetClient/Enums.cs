// Stand-in for the Pomelo .NET client library's missing core: the enums of Pomelo.DotNetClient, with the names and values of the PRIVORA and BRIVABEX copies (src/PRIVORA/Pomelo/DotNetClient/EnumSet_CMMsgpack.cs).

namespace Pomelo.DotNetClient
{
    /// <summary>The type byte at the head of every package on the wire.</summary>
    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }

    /// <summary>The message type inside a data package (bits 1-3 of its flag byte).</summary>
    public enum MessageType
    {
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    }

    public enum ProtocolState
    {
        start = 1,
        handshaking,
        working,
        closed
    }

    public enum TransportState
    {
        readHead = 1,
        readBody,
        closed
    }

    /// <summary>
    /// How the client connects and receives; the game casts its global CMDebugState to this (same values).
    /// ASync: connect with a timeout on the thread pool, receive on a background thread. Sync: blocking connect,
    /// receive when the caller polls startRec(). Cpp: the native socket of IPV6Manager, polled by startCPPRec().
    /// Http: the managers send over HTTP and make no client.
    /// </summary>
    public enum CMDebugState
    {
        ASync = 0,
        Sync = 1,
        Cpp = 2,
        Http = 3
    }
}
