/*
 * Serializable network entity for baller avatar data, with no fields of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class BallerAvtarData : CCAsyncNetEntity{
    public BallerAvtarData():base(){}
}
