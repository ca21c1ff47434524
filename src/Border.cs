
/// <summary>
/// Table row for a border. Its isUnlock getter scans the player club's border id list for this
/// row's id. The cached flag is only ever set to true, so once a match is found the border stays
/// unlocked for this object's lifetime, even if the list later drops the id.
/// </summary>
public class Border : CCTableEnity {
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int borderType;
    [CCTableCol]
    public bool isShow;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public bool isUseEffect;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int extraResId;

    private bool isUnlock_;
    [CCIgnore]
    public bool isUnlock {
        get {
            var borders = GM.current.playerClub.borders;

            for(int i=0,len=borders.Length;i<len;++i){
                if(this.id==GM.current.playerClub.borders[i]){
                    this.isUnlock_=true;
                }
            }
            return this.isUnlock_;
        }
    }

}
