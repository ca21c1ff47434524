/*
 * One table entity whose fields marked PRIVORATableCol are columns: typeId and star, then twelve
 * floats named like the base attributes of PRIVORACardValue, all defaulting to zero when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACardStar : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int typeId = 0;
    [PRIVORATableCol]
    public int star = 0;
    [PRIVORATableCol]
    public float header = 0.0f;

    [PRIVORATableCol]
    public float shootStrength = 0.0f;

    [PRIVORATableCol]
    public float shoot = 0.0f;

    [PRIVORATableCol]
    public float passBall = 0.0f;

    [PRIVORATableCol]
    public float dribbling = 0.0f;

    [PRIVORATableCol]
    public float spot = 0.0f;

    [PRIVORATableCol]
    public float compete = 0.0f;

    [PRIVORATableCol]
    public float tackle = 0.0f;

    [PRIVORATableCol]
    public float catchSaves = 0.0f;

    [PRIVORATableCol]
    public float kickOff = 0.0f;

    [PRIVORATableCol]
    public float speed = 0.0f;

    [PRIVORATableCol]
    public float energy = 0.0f;
}
