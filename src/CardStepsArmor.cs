/*
 * Holds a type id, a step count and six position values, all read from table columns.
 */
using UnityEngine;

//附魔进度
public class CardStepsArmor:CCEnity{

    [CCTableCol]public int typeId;
    [CCTableCol]public int steps;
    [CCTableCol]  public int position1;
    [CCTableCol]  public int position2;
    [CCTableCol]  public int position3;
    [CCTableCol]  public int position4;
    [CCTableCol]  public int position5;
    [CCTableCol] public int position6;
    public CardStepsArmor(){}

}
