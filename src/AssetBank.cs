/// <summary>
/// Names of the assets that the code loads by constant. Materials are named as createMaterial takes
/// them, under Prefabs/Skill_Effect/NewSkill/Materials/.
/// </summary>
public static class AssetBank
{
    /// <summary>
    /// The skin flash material of the streamer skill effect; it takes the body texture on _node_1481.
    /// </summary>
    public const string mat1481_pifujw_tq = "1481_pifujw_tq";
}
