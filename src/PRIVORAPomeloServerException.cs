/*
 * Exception for an error reported by the server; Code stays 0 unless the message-and-code
 * constructor sets it.
 */
using System;
public class PRIVORAPomeloServerException : Exception
{
    public int Code { get; private set; }
    public PRIVORAPomeloServerException() : base("The server response and error!") { }

    public PRIVORAPomeloServerException(string msg) : base(msg) { }

    public PRIVORAPomeloServerException(string msg,int code) : base(msg)
    {
        Code = code;
    }
}
