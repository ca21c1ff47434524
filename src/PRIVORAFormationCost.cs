/*
 * Server-sent price entry giving a cost number for a formation over a number of hours.
 */
using UnityEngine;

public class PRIVORAFormationCost : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int formationId;
    [PRIVORAAsyncResponse]
    public int hours;
    [PRIVORAAsyncResponse]
    public int costNumber;
    
}
