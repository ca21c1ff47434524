/*
 * Holds a baller factor entity created by the factory on construction.
 */
using UnityEngine;

public class PRIVORAFactorData
{
    public PRIVORABallerFactorData baller;

    public PRIVORAFactorData()
    {
        baller = PRIVORAEntityFactory.create<PRIVORABallerFactorData>();
    }
}
