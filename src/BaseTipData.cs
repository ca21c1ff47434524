/// <summary>
/// Network entity with a name column and a virtual memo property that subclasses can override.
/// </summary>
public class BaseTipData:CCAsyncNetEntity{
    public BaseTipData():base(){}

    [CCTableCol]public string name;
    [CCTableCol] public virtual string memo{get;set;}
}
