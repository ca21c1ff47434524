using UnityEngine;
using System;
using CC;

[Serializable]
public class BallerFactorData : CCTableEnity{
    public BallerFactorData():base(){}

    [CCTableCol] public RangeData forwardVelecityRange;
}
