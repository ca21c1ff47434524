/**
 *所有的枚举值 
 * **/


namespace PRIVORA.Pomelo.DotNetClient
{
    /// <summary>
    /// Numbering starts at 1, so default(PackageType), which is 0, matches no named member.
    /// </summary>
    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }

    public enum MessageType
    {
        /// <summary>
        /// MSG_REQUEST is 0, so a MessageType field left at its default reads as a request.
        /// </summary>
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    }

    public enum ProtocolState
    {
        /// <summary>
        /// Only start is set explicitly; handshaking, working and closed follow as 2, 3 and 4.
        /// </summary>
        start = 1,
        handshaking,
        working,
        closed
    }

    public enum TransportState
    {
        /// <summary>
        /// readBody becomes 2 and closed 3 by implicit increment; 0 names no member.
        /// </summary>
        readHead = 1,
        readBody,
        closed
    }

    public enum CMDebugState
    {
        /// <summary>
        /// ASync is 0 and so is the default value.
        /// </summary>
        ASync = 0,
        Sync = 1,
        Cpp = 2,
        Http = 3
    }
}

namespace BRIVABEX.Pomelo.DotNetClient
{
    /// <summary>
    /// These have the same names and values as the PRIVORA enums but are separate types, so a value
    /// moves between the namespaces only by cast.
    /// </summary>
    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }

    public enum MessageType
    {
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    }

    public enum ProtocolState
    {
        /// <summary>
        /// As above, the unset members count on from 1, giving closed the value 4.
        /// </summary>
        start = 1,
        handshaking,
        working,
        closed
    }

    public enum TransportState
    {
        /// <summary>
        /// Here closed is 3, so it differs in value from ProtocolState.closed.
        /// </summary>
        readHead = 1,
        readBody,
        closed
    }

    public enum CMDebugState
    {
        ASync = 0,
        Sync = 1,
        Cpp = 2,
        Http = 3
    }
}
