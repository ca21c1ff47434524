using System;
using UnityEngine;
using CC;

[Serializable]
public class BallerAvtarData : CCAsyncNetEntity{
    public BallerAvtarData():base(){}
}
