/*
 * Row pairing a quality id with a SocietySum integer, keyed by its own id.
 */
using UnityEngine;

public class PRIVORACoachLendSocietySum : PRIVORATableEnity {
    [PRIVORATableCol]
    public int id;
    [PRIVORATableCol]
    public int qualityId;
    [PRIVORATableCol]
    public int SocietySum;
}
