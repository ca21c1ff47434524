/*
 * Stores entities in PlayerPrefs as DES-encrypted JSON under keys built from a path, club id,
 * lineup type and type name. CMDiskDataFactory rebuilds the same key, decrypts, parses with
 * SimpleJson and passes the JsonObject to unarchive, so each load must pair with the save that
 * wrote that key.
 */
using UnityEngine;
using SimpleJson;

public class CMDiskDataFactory
{
	/// <summary>
	/// Key choice: clubId -1 gives path_FullName (lineupType ignored), matching saveResponse(path);
	/// another clubId with lineupType None gives path_clubId_FullName, matching saveResponse(path,
	/// clubId); otherwise path_clubId_lineupType, matching save(path, clubId, lineupType); e.g.
	/// "p", 5, X gives "p_5_X".
	/// </summary>
	public static T createFromDisk<T>(string path,int clubId,CMLineupType lineupType=CMLineupType.None) where T:CMDiskDataBase,new()
	{
		string fileMark=typeof(T).FullName;
		if(clubId!=-1){
			fileMark=path+"_"+clubId+"_"+typeof(T).FullName;
		}
		if(clubId!=-1&&lineupType!=CMLineupType.None){
			fileMark=path+"_"+clubId+"_"+lineupType;
		}
		
		if(clubId==-1){
			fileMark=path+"_"+typeof(T).FullName;
		}
		
		return createFromDisk<T>(fileMark);
	}
	
	/// <summary>
	/// Reads channelId_areaId_accountId_FullName, the key saveResponse writes when given that same
	/// path.
	/// </summary>
	public static T createFromDisk<T>()where T:CMDiskDataBase,new()
	{
		return createFromDisk<T>(string.Format("{0}_{1}_{2}",CMM.current.gameConfig.channelId,CMM.current.user.areaId,CMM.current.user.accountId),-1,CMLineupType.None);
	}
	
	public static T createFromDisk<T>(string fileMark)where T:CMDiskDataBase,new()
	{
		string read=CMStringEncryption.DecryptDES(PlayerPrefs.GetString(fileMark),"KEY_HERE");
		if(!string.IsNullOrEmpty(read)){
			T local = new T();
			JsonObject jo = SimpleJson.SimpleJson.DeserializeObject(read) as JsonObject;
			local.unarchive(jo);
			return local;
		}
		return default(T);
	}
}

public class CMDiskDataBase:CMAsyncNetEntity
{
	
	public void save()
	{
		// Request JSON under the bare type name; only createFromDisk(fileMark) with the full type
		// name reads it, and delete removes only this key.
		string read=ToRequestJson().ToString();
		string raw=CMStringEncryption.EncryptDES(read,"KEY_HERE");
		PlayerPrefs.SetString(GetType().FullName,raw);
		PlayerPrefs.Save();
	}
	
	public void delete()
	{
		PlayerPrefs.DeleteKey(GetType().FullName);
		PlayerPrefs.Save();
	}
	
	public void saveResponse(string path)
	{
		string read=ToResponseJson().ToString();
		string key=path+"_"+GetType().FullName;
		string raw=CMStringEncryption.EncryptDES(read,"KEY_HERE");
		PlayerPrefs.SetString(key,raw);
		PlayerPrefs.Save();
	}
	
	public void saveResponse(string path,int clubId)
	{
		string read=ToResponseJson().ToString();
		string key=path+"_"+clubId+"_"+GetType().FullName;
		string raw=CMStringEncryption.EncryptDES(read,"KEY_HERE");
		PlayerPrefs.SetString(key,raw);
		PlayerPrefs.Save();
	}
	
	public void save(string path,int clubId,CMLineupType lineupType)
	{
		// Unlike save(), this overload stores the response JSON.
		string read=ToResponseJson().ToString();
		string key=path+"_"+clubId+"_"+lineupType;
		string raw=CMStringEncryption.EncryptDES(read,"KEY_HERE");
		PlayerPrefs.SetString(key,raw);
		PlayerPrefs.Save();
	}
	

}
