/// <summary>
/// Table row listing twelve face ids.
/// </summary>
public class PRIVORABabyFace : PRIVORATableEnity
{
    /// <summary>
    /// The twelve columns are separate fields rather than an array, so code that walks them must
    /// name face1 to face12 one by one; a new column needs a new PRIVORATableCol field.
    /// </summary>
    [PRIVORATableCol]
    public int face1;
    [PRIVORATableCol]
    public int face2;
    [PRIVORATableCol]
    public int face3;
    [PRIVORATableCol]
    public int face4;
    [PRIVORATableCol]
    public int face5;
    [PRIVORATableCol]
    public int face6;
    [PRIVORATableCol]
    public int face7;
    [PRIVORATableCol]
    public int face8;
    [PRIVORATableCol]
    public int face9;
    [PRIVORATableCol]
    public int face10;
    [PRIVORATableCol]
    public int face11;
    [PRIVORATableCol]
    public int face12;
}
