/// <summary>
/// Item whose constructor only tags it as ClassType.FetterLevelUpDebris.
/// </summary>
public class FetterLevelUpDebris : Item
{

    public FetterLevelUpDebris()
    {
        type = ClassType.FetterLevelUpDebris;
    }
}
