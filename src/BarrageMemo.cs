/// <summary>
/// Table row holding a single barrage memo string.
/// </summary>
public class BarrageMemo : CCTableEnity{
    public BarrageMemo () : base () {

    }
    [CCTableCol]public string memo;
}
