/// <summary>
/// How a baller was clicked, for PRIVORACoreGameManager.privoraBallerClickTriggerOrder. No click
/// kind is named yet.
/// </summary>
public enum PRIVORABallerClickType
{
}
