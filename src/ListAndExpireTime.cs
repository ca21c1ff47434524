/*
 * Reply entry carrying an expiry time with a fixed default value.
 */
using System;

public class ListAndExpireTime:CCAsyncNetEntity
{
    [CCAsyncResponse]
    public DateTime expireTime = new DateTime(2010,1,1,1,1,1);//过期时间
}
