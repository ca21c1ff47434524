/*
 * Loads DiskDataBase subclasses from PlayerPrefs. It rebuilds the key DiskDataBase wrote, decrypts
 * the stored text and unarchives the JSON into a fresh instance.
 */
using SimpleJson;
using UnityEngine;

public class DiskDataFactory
{
	public static T createFromDisk<T>() where T : DiskDataBase, new()
	{
        // The default path is channelId_areaId_accountId, which keeps saved data apart per
        // channel, area and account. With clubId -1 the key becomes path_TypeFullName, the format
        // saveResponse(path) writes.
        return createFromDisk<T>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId), -1, LineupType.None);
	}

    /// <summary>
    /// The rules apply in order. clubId -1 gives path_TypeName and ignores lineupType. Otherwise
    /// the key is path_clubId_lineupType when a lineup is set, else path_clubId_TypeName. For
    /// example, path "1_2_3" with clubId 5 and None gives "1_2_3_5_" followed by the type's full
    /// name.
    /// </summary>
    public static T createFromDisk<T>(string path, int clubId, LineupType lineupType = LineupType.None) where T : DiskDataBase, new()
	{
		string fileMark = typeof(T).FullName;
		if (clubId != -1)
		{
			fileMark = path + "_" + clubId + "_" + typeof(T).FullName;
		}
        if (clubId != -1 && lineupType != LineupType.None)
        {
            fileMark = path + "_" + clubId + "_" + lineupType;
        }
		if (clubId == -1)
		{
			fileMark = path + "_" + typeof(T).FullName;
		}
		return createFromDisk<T>(fileMark);
	}
	public static T createFromDisk<T>(string fileMark) where T : DiskDataBase, new()
	{
		string s = StringEncryption.DecryptDES(PlayerPrefs.GetString(fileMark), "CHANGEME");
		// When the decrypted text is null or empty, the method returns null rather than a default
		// instance, so callers must supply their own defaults.
		if (!string.IsNullOrEmpty(s))
		{
			T t = new T();
			JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject(s) as JsonObject;
			t.unarchive(jsonObject);
			return t;
		}
		return null;
	}
}
