/// <summary>
/// 球卡: the ball a team plays with and the skills it carries in its three slots. sceneEffectId is
/// added to the buff ids its skills give (CoreGameManager.SetLineupNewTacticsAttackId).
/// </summary>
public class Ball
{
    public BallSkill[] Skills = new BallSkill[3];
    public int sceneEffectId;
}
