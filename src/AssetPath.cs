/// <summary>
/// Paths of the result panel prefabs, each named after the component it carries as the boards are.
/// </summary>
public static class AssetPath
{
    public const string resultPanelPath = "Prefabs/UI/CoreGame/PRIVORACommonResultBoard";
    public const string guideMatchResultPanelPath = "Prefabs/UI/CoreGame/PRIVORAGuideMatchResultPanel";
    public const string guideFetterResultPanelPath = "Prefabs/UI/CoreGame/PRIVORAGuideFetterResultPanel";
}
