/*
 * Maps a quality id to an integer addition for coach fetters.
 */
using UnityEngine;

public class PRIVORACoachFettersAddition : PRIVORATableEnity {
    [PRIVORATableCol]
    public int qualityId;
    [PRIVORATableCol]
    public int addition;
}
