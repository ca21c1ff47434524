/// <summary>
/// Persisted graphics settings saved through DiskDataBase. They cover frame rate, time scale, light
/// count, shadow cascades and distance, blend weights, vSync, LOD bias and level, and particle
/// raycast budget, plus seven is* toggles.
/// </summary>
public class QualitySetData : DiskDataBase
{
	[CCAsyncResponse]
	public int targetFrameRate;
	[CCAsyncResponse]
	public float timeScale;
	[CCAsyncResponse]
	public int pixelLightCount;
	[CCAsyncResponse]
	public int shadowsCascades;
	[CCAsyncResponse]
	public float shadowDistance;
	[CCAsyncResponse]
	public int blendWeights;
	[CCAsyncResponse]
	public int vSyncCount;
	[CCAsyncResponse]
	public float lodBias;
	[CCAsyncResponse]
	public int maximumLODLevel;
	[CCAsyncResponse]
	public int particleRaycastBudget;
	/// <summary>
	/// The is* toggles are ints rather than bools, and like every field here they read 0 until
	/// loaded.
	/// </summary>
	[CCAsyncResponse]
	public int isSkill;
	[CCAsyncResponse]
	public int isLight;
	[CCAsyncResponse]
	public int isAppearance;
	[CCAsyncResponse]
	public int isUIAnimator;
	[CCAsyncResponse]
	public int isSlowCamera;
	[CCAsyncResponse]
	public int isCelebrateCamera;
	[CCAsyncResponse]
	public int isYellowCard;
}
