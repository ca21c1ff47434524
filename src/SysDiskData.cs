/// <summary>
/// Persisted system settings: music, sound effect, commentary, energy, store, reminder, draw card,
/// arena and positioning switches. Most flags default to 1. The two daily task flags and
/// cloudDataRegister default to 0.
/// </summary>
public class SysDiskData : DiskDataBase
{
    [CCAsyncResponse]
	public int flagOfBackgroudMusic = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffect = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBackup1 = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBackup2 = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBackup3 = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBackup4 = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBackup5 = 1;
	[CCAsyncResponse]
	public int flagOfsoundEffectBaby = 1;
	[CCAsyncResponse]
	public int flagOfcommentary = 1;
	[CCAsyncResponse]
	public int flagOfEnergy12 = 1;
	[CCAsyncResponse]
	public int flagOfEnergy18 = 1;
	[CCAsyncResponse]
	public int flagOfEnergy21 = 1;
	[CCAsyncResponse]
    public int flagOfStore9 = 1;
    [CCAsyncResponse]    
    public int flagOfStore21 = 1;
    [CCAsyncResponse]
    public int flagOfEnergyFull = 1;
    [CCAsyncResponse]
    public int flagOfSkillPointFull = 1;
	[CCAsyncResponse]
	public int flagOfOnLineRemind = 1;
	[CCAsyncResponse]
	public int flagOfDrawCard = 1;
	[CCAsyncResponse]
    public int flagOfArenaMatch = 1;
    [CCAsyncResponse]
    public int flagOfDefenseArea = 1;
    /// <summary>
    /// These three fields have no initialiser, so they read 0 until loaded or set.
    /// </summary>
    [CCAsyncResponse]
    public int flagOfTaskDailyArea;
    [CCAsyncResponse]
    public int flagOfTaskDailyGolden;
    [CCAsyncResponse]
    public int cloudDataRegister;

    /// <summary>
    /// Resets only flagOfDefenseArea to its default of 1, and only in memory. The change reaches
    /// PlayerPrefs only when a save method is called afterwards.
    /// </summary>
    public void initPositioningSet()
    {
        flagOfDefenseArea = 1;
    }
}
