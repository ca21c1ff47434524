/*
 * Writes an entity's JSON to Unity PlayerPrefs, DES-encrypted with a fixed key. The storage key is
 * built from the type name, or from a path, club id or lineup type. DiskDataFactory rebuilds these
 * key formats to read entries back, so the two must stay in step.
 */
using SimpleJson;
using UnityEngine;

public class DiskDataBase : CCAsyncNetEntity
{
    [IFix.Core.IDTag(0)]
    public void save()
	{
        // Unlike the other methods, this one serialises the request fields, and its key is the
        // type's full name alone, with no path prefix.
        string text = StringEncryption.EncryptDES(ToRequestJson().ToString(), "CHANGEME");
		PlayerPrefs.SetString(base.GetType().FullName, text);
		// PlayerPrefs.Save writes to disk immediately, so the entry survives even if the app is
		// closed before Unity's own save.
		PlayerPrefs.Save();
	}

    [IFix.Core.IDTag(0)]
    public void saveResponse(string path)
	{
        string text = ToResponseJson().ToString();
		string key = path + "_" + base.GetType().FullName;
		string value = StringEncryption.EncryptDES(text, "CHANGEME");
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

    [IFix.Core.IDTag(1)]
    public void saveResponse(string path, int clubId)
	{
        string text = ToResponseJson().ToString();
		string key = path + "_" + clubId + "_" + base.GetType().FullName;
		string value = StringEncryption.EncryptDES(text, "CHANGEME");
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

    [IFix.Core.IDTag(1)]
    public void save(string path, int clubId, LineupType lineupType)
	{
        string text = ToResponseJson().ToString();
        // The key ends with the lineup type rather than the type name, so two subclasses saved
        // with the same path, club and lineup share one entry.
        string key = path + "_" + clubId + "_" + lineupType;
		string value = StringEncryption.EncryptDES(text, "CHANGEME");
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
