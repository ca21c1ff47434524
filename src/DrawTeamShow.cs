/// <summary>
/// Table row pairing a team-draw screen resource id with a team.
/// </summary>
public class DrawTeamShow : CCTableEnity
{
    [CCTableCol]
    public int resId; //资源id，球队抽卡界面资源id

    [CCTableCol]
    public string team;

    [CCTableCol]
    public string memo;
}
