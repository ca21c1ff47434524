/*
 * Stores an entity on the device. It turns the entity into JSON, DES-encrypts it with a fixed key
 * and writes it to PlayerPrefs under a key built from a path, a club id, a lineup type or the type
 * name. PRIVORADiskDataFactory rebuilds these keys to read the data back. Every method calls
 * PlayerPrefs.Save, so each write is flushed at once.
 */
using SimpleJson;
using UnityEngine;

public class PRIVORADiskDataBase : PRIVORAAsyncNetEntity
{
    public void save()
    {
        // Uses the request JSON, keyed by the type's full name alone.
        string value = PRIVORAStringEncryption.EncryptDES(ToRequestJson().ToString(), ".kofking");
        PlayerPrefs.SetString(this.GetType().FullName, value);
        PlayerPrefs.Save();
    }

    public void saveResponse(string path)
    {
        string data = ToResponseJson().ToString();
        // The key path_TypeFullName matches createFromDisk when clubId is -1.
        string name = path+"_"+this.GetType().FullName;
        string value = PRIVORAStringEncryption.EncryptDES(data, ".kofking");
        PlayerPrefs.SetString(name, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Key is "path_clubId_TypeFullName", matching createFromDisk with a club id and
    /// PRIVORALineupType.None.
    /// </summary>
    public void saveResponse(string path, int clubId)
    {
        string data = ToResponseJson().ToString();
        string name = path + "_" + clubId.ToString() + "_" + this.GetType().FullName;
        string value = PRIVORAStringEncryption.EncryptDES(data, ".kofking");
        PlayerPrefs.SetString(name, value);
        PlayerPrefs.Save();
    }

    public void save(string path,int clubId, PRIVORALineupType lineupType)
    {
        string data = ToResponseJson().ToString();
        // The key has no type name, so two types saved with the same path, club and lineup type
        // overwrite each other.
        string name = path + "_" + clubId.ToString() + "_" + lineupType.ToString();
        string value = PRIVORAStringEncryption.EncryptDES(data, ".kofking");
        PlayerPrefs.SetString(name, value);
        PlayerPrefs.Save();
    }
}
