using System;

/// <summary>
/// Raised for account-server error replies; Code stays 0 unless the two-argument constructor is
/// used.
/// </summary>
public class CMPomeloServerException : Exception
{
    public int Code { get; private set; }

    public CMPomeloServerException()
        : base("The server response and error!")
    {

    }
    public CMPomeloServerException(string msg)
        : base(msg)
    {

    }
    public CMPomeloServerException(string msg, int code)
        : base(msg)
    {
        Code = code;
    }
}
