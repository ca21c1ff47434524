
/// <summary>
/// Adds nothing to RankHomePageItem; all behaviour comes from the base class.
/// </summary>
public class GuildWorldBossRankItem : RankHomePageItem
{

}
