/*
 * Loads DES-decrypted text assets as tables and caches the results in static dictionaries.
 * LoadMatrix turns tab-separated numbers into a list of float rows. LoadFromSourceOrCache reads a
 * header of column names, skips a type line, and builds one entity per data row by reflection and
 * unarchive. The generic overloads derive the asset path from the type name and cast or filter the
 * cached entities. The singleton current is the reader handed to each entity.
 */
using UnityEngine;
using System;
using System.IO;

using System.Collections.Generic;

public class PRIVORATableReader : PRIVORADataReader
{
    /// <summary>
    /// Keyed by source only; ReleaseAllCache does not clear it.
    /// </summary>
    static Dictionary<string, List<List<float>>> cacheMatrix_ = new Dictionary<string, List<List<float>>>();

    /// <summary>
    /// Returns the decrypted lines split on '\n', and nothing is cached.
    /// </summary>
    public static string[] loadStrings(string source)
    {
        TextAsset textAsset = PRIVORAGameManager.loadAsset<TextAsset>(source);
        string[] cells = new string[0];
        cells = CCComTools.DecryptDES(textAsset.text).Split('\n');
        Resources.UnloadAsset(textAsset);
        return cells; 
    }

    /// <summary>
    /// start sets both how many leading lines and how many leading cells per row are dropped; with
    /// 1, the first line and the first column are skipped. A later call with a different start but
    /// the same source returns the first cached result.
    /// </summary>
    public static List<List<float>> LoadMatrix(string source, int start = 1)
    {
        if (cacheMatrix_.ContainsKey(source))
        {
            return cacheMatrix_[source];            
        }

        string strSourceMatrix = "";

        TextAsset textAsset = PRIVORAGameManager.loadAsset<TextAsset>(source);
        strSourceMatrix = CCComTools.DecryptDES(textAsset.text);

        Resources.UnloadAsset(textAsset);

        List<List<float>> rows = new List<List<float>>();
        using (StringReader reader = new StringReader(strSourceMatrix))
        {
            var ndx = start;
            while (ndx-- > 0)
            {
                reader.ReadLine();
            }

            string line = reader.ReadLine();

            while (line != null)
            {
                if (line.StartsWith("//"))
                {
                    line = reader.ReadLine();
                    continue;
                }

                List<float> row = new List<float>();
                var cells = line.Split('\t');
                for (var i = start; i < cells.Length; i++)
                {
                    // Invariant culture makes a '.' decimal point parse on any locale; a
                    // non-numeric cell throws.
                    float cell = float.Parse(cells[i], System.Globalization.CultureInfo.InvariantCulture);
                    row.Add(cell);
                }
                rows.Add(row);
                line = reader.ReadLine();
            }
        }
        cacheMatrix_.Add(source, rows);
        return rows;
    }

    public static PRIVORATableReader current { get; private set; }
    static Dictionary<string, PRIVORAEnity[]> cache_ = new Dictionary<string, PRIVORAEnity[]>();
    static PRIVORATableReader()
    {
        current = new PRIVORATableReader();
    }
    /// <summary>
    /// Both collections are reused between calls and cleared before use, while each returned array
    /// is newly built.
    /// </summary>
    Dictionary<string, string> tmpData = new Dictionary<string, string>();
    List<PRIVORAEnity> loadFromSourceOrCacheRetList = new List<PRIVORAEnity>();
    public override PRIVORAEnity[] LoadFromSourceOrCache( Type type, string source)
    {
        return LoadFromSourceOrCache(type, source, null);
    }

    /// <summary>
    /// customize your own deciphering algorithm ,better optimize then put text into it
    /// </summary>
    public override PRIVORAEnity[] LoadFromSourceOrCache(Type type, string source ,string text)
    {

        // A text passed in is cached under this same key, so later calls for this source and type
        // return it without loading the asset.
        string key = source + type.Name;
        if (cache_.ContainsKey(key))
        {
            return cache_[key];
        }


        loadFromSourceOrCacheRetList.Clear();
        string strTableRow = "";
        //添加text用来覆盖文本
        if (text != null)
        {
            strTableRow = text;
        }
        else
        {

            //加载asset数据表
            TextAsset taTableRow = PRIVORAGameManager.loadAsset<TextAsset>(source);

            //解密
            strTableRow = CCComTools.DecryptDES(taTableRow.text);

            Resources.UnloadAsset(taTableRow);

        }

        PRIVORAEnity[] retVal;

        using (StringReader sr = new StringReader(strTableRow))
        {
            //加载列名
            string[] cols = sr.ReadLine().Split('\t');
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();

            for (int i = 0; i < cols.Length;++i)
            {
                string col = cols[i];
                //去除空格
                string str = col.Trim();


                //处理特殊字符问题
                if (col.Length >= 1 && asciiEncoding.GetBytes(col.Substring(0, 1))[0] == 63)
                {
                    str = col.Substring(1);
                }
                // The warning fires whenever trimming or the first-character check changed the
                // name.
                if (str.Length != col.Length)
                {
                    Debug.LogWarning(string.Format("PRIVORATableReader::LoadFromSourceOrCache: found some space on col name \"{0}\" in {1} ", col, source));
                }

                cols[i] = str;
            }

            //忽略类型声明行
            sr.ReadLine();

            //重读行
            string lineText = sr.ReadLine();

            while (lineText != null)
            {
                if (lineText.StartsWith("//"))
                {
                    lineText = sr.ReadLine();
                    continue;
                }
                

                //通过Tab符号分解文字数据行
                string[] rows = lineText.Split('\t');

                //如果是空行或者格式不正确，那么自动向下循环
                if (rows.Length == 0 || rows.Length !=cols.Length)
                {
                    // Only rows with exactly as many cells as there are column names become
                    // entities; other rows are logged and skipped.
                    lineText = sr.ReadLine();
                    Debug.LogWarning(string.Format("PRIVORATableReader::LoadFromSourceOrCache: found empty or wrong col count rows in \"{0}\" ", source));
                    continue;
                }

                tmpData.Clear();
                for (int i = 0; i < rows.Length; ++i)
                {
                    string col = cols[i];
                    string row = rows[i];

                    //去除空格
                    string str = row.Trim();
                    if (str.Length != row.Length)
                    {
                        Debug.LogWarning(string.Format("PRIVORATableReader::LoadFromSourceOrCache: found some space on col value \"{0}\":\"{1}\" in \"{2}\" ", col, row, source));
                    }

                    row = str;

                    //转码
                    row = PRIVORAEscape.parse(row);
                    // Dictionary.Add throws if two columns share a name.
                    tmpData.Add(col, row);

                }
                // The type needs a public parameterless constructor; with "as", a type not derived
                // from PRIVORAEnity gives null, and the unarchive call then throws.
                PRIVORAEnity enity;
                //通过反射来新建实例
                enity = Activator.CreateInstance(type) as PRIVORAEnity;
                
                //解析数据
                enity.unarchive(tmpData,this);

                //缓存数据
                loadFromSourceOrCacheRetList.Add(enity);

                lineText = sr.ReadLine();
            }

            sr.Close();
        }

        retVal = loadFromSourceOrCacheRetList.ToArray();
        // The cached array itself is returned, so all callers share the same instance.
        cache_.Add(key, retVal);
        return retVal;
    }

    public override PRIVORAEnity[] LoadFromSourceOrCache(Type type)
    {
        // For a type named Hero the path is PRIVORAData/PRIVORATables/Hero and the cache key is
        // PRIVORAData/PRIVORATables/HeroHero.
        return LoadFromSourceOrCache(type, "PRIVORAData/PRIVORATables/" + type.Name);
    }

    public override T[] LoadFromSourceOrCache<T>()
    {
        PRIVORAEnity[] retVal = LoadFromSourceOrCache(typeof(T));
        List<T> findedData = new List<T>();
        foreach(PRIVORAEnity temp in retVal)
        {
            // Copies into a new T[], leaving the cached PRIVORAEnity[] unchanged.
            findedData.Add((T)temp);
        }
        return findedData.ToArray();
    }

    public override T[] LoadFromSourceOrCache<T>(string name, int id)
    {
        PRIVORAEnity[] retVal = LoadFromSourceOrCache(typeof(T));
        List<T> findedData = new List<T>();
        foreach (PRIVORAEnity temp in retVal)
        {
            // Makes a linear scan over every row of T, comparing the named column read as an int.
            if (temp.getValue<int>(name) == id)
            {
                findedData.Add((T)temp);
            }
        }
        return findedData.ToArray();
    }

    public static void ReleaseAllCache()
    {
        cache_.Clear();
    }

    public void removeCacheByType(Type type)
    {
        // Rebuilds the key of the type-only overload, where the type name appears twice, once as
        // the path end and once as the suffix.
        string key = "PRIVORAData/PRIVORATables/" + type.Name + type.Name;
        if (cache_.ContainsKey(key))
        {
            cache_.Remove(key);
        }
    }
    public void removeCacheByType(Type type,string source)
    {
        string key = source + type.Name;
        if (cache_.ContainsKey(key))
        {
            cache_.Remove(key);
        }
    }
}
