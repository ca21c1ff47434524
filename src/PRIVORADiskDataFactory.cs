/*
 * Reads back a saved PRIVORADiskDataBase subclass from PlayerPrefs. It builds the key,
 * DES-decrypts the stored text with the same fixed key, parses the JSON and passes it to unarchive
 * on a new instance.
 */
using SimpleJson;
using UnityEngine;

public class PRIVORADiskDataFactory
{

    public static T createFromDisk<T>() where T : PRIVORADiskDataBase,new()
    {
        // The default path is channel_area_account for the current user, with clubId -1.
        return createFromDisk<T>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId), -1, PRIVORALineupType.None);
    }

    public static T createFromDisk<T>(string path, int clubId, PRIVORALineupType lineupType = PRIVORALineupType.None) where T : PRIVORADiskDataBase, new()
    {
        string str = typeof(T).FullName;
        // Later checks override earlier ones. Example with path "p": clubId -1 gives
        // "p_TypeFullName", clubId 5 gives "p_5_TypeFullName", and clubId 5 with a lineup type
        // gives "p_5_" followed by the lineup name.
        if(clubId != -1)
        {
            str = path + "_" + clubId.ToString() + "_" + typeof(T).FullName;
        }
        if(clubId != -1 && lineupType != PRIVORALineupType.None)
        {
            str = path + "_" + clubId.ToString() + "_"+ lineupType.ToString() ;
        }
        if(clubId == -1)
        {
            str = path + "_" + typeof(T).FullName;
        }
        return createFromDisk<T>(str);
    }

    public static T createFromDisk<T>(string fileMark) where T : PRIVORADiskDataBase, new()
    {
        string value = PRIVORAStringEncryption.DecryptDES(PlayerPrefs.GetString(fileMark), ".kofking");
        if (!string.IsNullOrEmpty(value))
        {
            T t = new T();
            JsonObject JSONObject = SimpleJson.SimpleJson.DeserializeObject(value) as JsonObject;
            t.unarchive(JSONObject);
            return t;
        }
        // When the decrypted text is null or empty, the method returns null rather than a default
        // instance.
        return null;
    }
}
