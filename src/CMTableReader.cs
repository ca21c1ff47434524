/*
 * Loads tab-separated, DES-encrypted text assets into cached entity arrays or float matrices.
 * CMTableReader.current is the one shared reader; LoadFromSourceOrCache reads a header of column
 * names, skips a second line, maps each data row column-to-value and lets a new entity unarchive
 * it. Static caches hold results until ReleaseAllCache or removeCacheByType.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;

public abstract class CMTableEnity : CMEnity
{
	protected CMTableEnity ()
	{
		
	}	
}

public abstract class CMDataReader
{
	protected CMDataReader ()
	{
		
	}
	public abstract T[] LoadFromSourceOrCache<T>() where T:CMEnity;
	public abstract CMEnity[] LoadFromSourceOrCache(System.Type type,string source);
	public abstract CMEnity[] LoadFromSourceOrCache(System.Type type,string source,string text);
	public abstract CMEnity[] LoadFromSourceOrCache(System.Type type);
}



//son使用
public sealed class CMKeysValue 
{
	public string col;
	public string colDescription;
	public int value;
}

public class CMTableReader:CMDataReader
{
	public static CMTableReader current{get;private set;}
	
	/// <summary>
	/// Reused row buffer, cleared before each row, so unarchive must copy what it keeps.
	/// </summary>
	private Dictionary<string,string> tmpData=new Dictionary<string, string> ();

	static CMTableReader()
	{
		current = new CMTableReader ();
	}

	/// <summary>
	/// Not cached; split on '\n' only, so '\r' stays at line ends and a trailing newline leaves an
	/// empty last element.
	/// </summary>
	public static string[] loadStrings(string source)
	{
		TextAsset ta=CMMBaseManager.loadAsset<TextAsset>(source);
		string[]lines=new string[0];
		lines=CCComTools.DecryptDES(ta.text).Split(new char[]{'\n'});
		Resources.UnloadAsset(ta);
		return lines;
	}
	
	private static Dictionary<string,List<List<float>>> cacheMatrix_=new Dictionary<string, List<List<float>>>(); 
	/// <summary>
	/// start skips that many leading lines and that many leading cells per row: with 1, the header
	/// line and label column are dropped. The cache key is source alone, so a later call with
	/// another start gets the first result, and callers share the cached lists.
	/// </summary>
	public static List<List<float>> LoadMatrix(string source,int start=1)
	{
		if(cacheMatrix_.ContainsKey(source))return cacheMatrix_[source];
		
		string temp="";
		TextAsset ta=CMMBaseManager.loadAsset<TextAsset>(source);
		temp=CCComTools.DecryptDES(ta.text);
		Resources.UnloadAsset(ta);
		List<List<float>> ret=new List<List<float>>();
		using(StringReader sr=new StringReader(temp)){
			int temp_start=start;
			while(temp_start-->0)sr.ReadLine();
			string line=sr.ReadLine();
			while(line!=null){
				if(line.StartsWith("//")){
					line=sr.ReadLine();
					continue;
				}
				List<float> list=new List<float>();
				string[]key2Values=line.Split (new char[]{'\t'});
				for(int k=start;k<key2Values.Length;k++){
					float val=float.Parse(key2Values[k],System.Globalization.CultureInfo.InvariantCulture);
					list.Add(val);
				}
				ret.Add(list);
				line=sr.ReadLine();
			}	
		}	
		cacheMatrix_.Add(source,ret);
		return ret;
		
	}

	private static Dictionary<string,CMEnity[]> cache_=new Dictionary<string, CMEnity[]> ();
	public static void ReleaseAllCache()
	{
		cache_.Clear();
	}

	public void removeCacheByType(Type type)
	{
		// Matches the Type-only overload's key, e.g. "Data/Tables/CMLanguageCMLanguage"; entries
		// from other sources stay cached.
		string key=("Data/Tables/" + type.Name + type.Name);
		if(cache_.ContainsKey(key))
			cache_.Remove(key);
	}

	public override CMEnity[] LoadFromSourceOrCache (Type type, string source)
	{
		return LoadFromSourceOrCache (type, source, null);
	}
	public override CMEnity[] LoadFromSourceOrCache (Type type, string source,string text)
	{
		// A cache hit returns before text is considered; supplied text is used without decryption.
		string key=source+type.Name;
		if(cache_.ContainsKey(key))return cache_[key];
		
		List<CMEnity> cache = new List<CMEnity> ();
		string temp="";
		if(text!=null){
			temp=text;
		}else{
			TextAsset ta = CMMBaseManager.loadAsset<TextAsset>(source);
			temp=CCComTools.DecryptDES(ta.text);
			Resources.UnloadAsset(ta);
		}
		using(StringReader sr=new StringReader(temp)){
			string[]cols = sr.ReadLine().Split('\t');
			//make table col
			ASCIIEncoding ascii=new ASCIIEncoding();
			for(int k=0;k<cols.Length;k++){
				string colOld=cols[k];
				string colNew=colOld.Trim();
				if(colOld.Length>=1){
					// ASCIIEncoding turns any non-ASCII character into '?', so a leading
					// byte-order mark or a real '?' is dropped; such a name is not trimmed, and
					// any length change logs a warning.
					if(ascii.GetBytes(colOld.Substring(0,1))[0]==63){//63=?
						colNew=colOld.Substring(1);
					}
				}
				if(colNew.Length!=colOld.Length){
					Debug.LogWarning(string.Format("CMTableReader::LoadFromSourceOrCache: found some space on col name \"{0}\" in {1} ",colOld,source));
				}
				cols[k]= colNew;
			}
			
			sr.ReadLine();
			 //chinese  description
			string line=sr.ReadLine();
			while(line!=null){
				if(line.StartsWith("//")){
					line = sr.ReadLine ();
					continue;
				}
				string[]values=line.Split('\t');
				// Rows whose cell count differs from the header are skipped, so a blank line
				// survives only in a one-column table.
				if(values.Length==0||values.Length!=cols.Length){
					line = sr.ReadLine ();
					Debug.LogWarning(string.Format("CMTableReader::LoadFromSourceOrCache: found empty or wrong col count rows in \"{0}\" ",source));
					continue;
				}
				tmpData.Clear();
				for(int k=0;k<values.Length;k++){
					string col=cols[k];
					string value=values[k];
					//需要对表格中行值左右空格进行过滤
					string value_new=value.Trim();
					if(value_new.Length!=value.Length){
						Debug.LogWarning(string.Format("CMTableReader::LoadFromSourceOrCache: found some space on col value \"{0}\":\"{1}\" in \"{2}\" ",col,value,source));
					}
					value=value_new;
					//转译字符必须先处理
					value=CMEscape.parse(value);
					// Duplicate column names make Add throw.
					tmpData.Add(col,value);
				}
				// type needs a public parameterless constructor and must derive from CMEnity.
				CMEnity enity = Activator.CreateInstance(type) as CMEnity;
				enity.unarchive(tmpData,this);
				cache.Add(enity);
				line = sr.ReadLine ();
			}	
			sr.Close();
		}
		CMEnity[] ret=cache.ToArray();
		// The cached array itself is returned, so changes to it reach later callers.
		cache_.Add(key,ret);
		return ret;
	}
	
	public override CMEnity[] LoadFromSourceOrCache (Type type)
	{
		return LoadFromSourceOrCache (type,"Data/Tables/" + type.Name);
	}
	
	/// <summary>
	/// 无参数时  
	/// 默认文件名与类名相同,如果你有多个源文件，请不要用这个重载
	/// res URI To Load: Data/Tables/{TypeName}
	/// </summary>
	/// <returns>
	/// The from source or cache.
	/// </returns>
	public  override T[] LoadFromSourceOrCache<T>()
	{
		// A new T[] each call, holding the cached instances.
		CMEnity[] enitys = LoadFromSourceOrCache (typeof(T));
		List<T> cache =new List<T>();
		foreach(CMEnity e in enitys){
			cache.Add((T)e);
		}
		return  cache.ToArray();
	}
}
