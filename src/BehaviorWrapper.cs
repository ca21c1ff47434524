/*
 * Pairs an AI item with a weight; CardSkill keeps the highest-weighted pair.
 */
using System;
[Serializable]
public sealed class BehaviorWrapper
{
    public AIItem behavior;
    public float weight;
}
