/*
 * Network entity whose id, rate, color and memo are declared as table columns.
 */
using UnityEngine;
using LitJson;

public class PRIVORACardState : PRIVORAAsyncNetEntity {
    [PRIVORATableCol]
    public int id;
    [PRIVORATableCol]
    public int rate;
    [PRIVORATableCol]
    public string color;
    [PRIVORATableCol]
    public string memo;

}
