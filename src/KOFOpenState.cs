/// <summary>
/// Switches read from OpenState.txt (or Data/Tables/OpenState): the festival theme, whether the
/// log guide is shown, and the legal state that picks the default game mode.
/// </summary>
public class KOFOpenState : CMTableEnity {
    [CMTableCol] public int FestivalOpenState;
    [CMTableCol] public int LogGuiYin;
    [CMTableCol] public OpenState.State LegalState;
}
