/// <summary>
/// Holds one row of a CCTableEnity table with no logic of its own: a name string plus twelve
/// integer columns, face1 through face12, each marked CCTableCol.
/// </summary>
public class BabyFace : CCTableEnity{

    [CCTableCol]
    public string name;

    [CCTableCol]
    public int face1;
    [CCTableCol]
    public int face2;
    [CCTableCol]
    public int face3;
    [CCTableCol]
    public int face4;
    [CCTableCol]
    public int face5;
    [CCTableCol]
    public int face6;
    [CCTableCol]
    public int face7;
    [CCTableCol]
    public int face8;
    [CCTableCol]
    public int face9;
    [CCTableCol]
    public int face10;
    [CCTableCol]
    public int face11;
    [CCTableCol]
    public int face12;
}
