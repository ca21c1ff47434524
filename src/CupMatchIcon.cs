/*
 * Networked entity read from a table, pairing an id with an icon id.
 */
using UnityEngine;

public class CupMatchIcon : CCAsyncNetEntity
{
    [CCTableCol]
    public int id;
    [CCTableCol]
    public int icon;
}
