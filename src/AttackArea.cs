/// <summary>
/// Table row tying an AI id and a card position to two coordinate ranges, X1–X2 and Y1–Y2.
/// </summary>
public class AttackArea : CCTableEnity{
    public AttackArea():base(){}

    [CCTableCol] public int id;
    [CCTableCol] public int aiid;
    [CCTableCol] public int cardPosition;
    [CCTableCol] public float X1;
    [CCTableCol] public float X2;
    [CCTableCol] public float Y1;
    [CCTableCol] public float Y2;
}
