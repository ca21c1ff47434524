/*
 * Network entity carrying one memo string, marked as a table column and a response field.
 */
using UnityEngine;

public class NewsFlash : CCAsyncNetEntity
{
    [CCTableCol]
    [CCAsyncResponse]
    public string memo;
}
