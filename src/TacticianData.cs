/// <summary>
/// Tactician ranking entry with no fields beyond those of SuperArenaData.
/// </summary>
public class TacticianData : SuperArenaData{
}
