/*
 * Loads tab-separated tables from text assets decrypted with CCComTools.DecryptDES and turns them
 * into string arrays, float matrices or CCEnity objects. Entity tables need a header row of column
 * names, one row that is skipped, then data rows; each row becomes a column-to-value dictionary
 * passed to a new entity's unarchive. Parsed matrices and entity arrays stay in static
 * dictionaries keyed by asset path, so each table is parsed once until its cache entry is cleared.
 * The generic overloads load the table named after the type under Data/Tables and cast or filter
 * the results.
 */
using UnityEngine;
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
[IFix.Patch]
public class CCTableReader : CCDataReader
{
    /// <summary>
    /// One dictionary on the instance, cleared and refilled for each row, so every entity built by
    /// this reader is handed the same object.
    /// </summary>
    private Dictionary<string, string> tmpData = new Dictionary<string, string>();

    public static CCTableReader current
    {
        get ; private set;
    }

    static Dictionary<string, List<List<float>>> cacheMatrix_ = new Dictionary<string, List<List<float>>>();
    static Dictionary<string, CCEnity[]> cache_ = new Dictionary<string, CCEnity[]>();
    static CCTableReader()
    {
        current = new CCTableReader();
    }

    /// <summary>
    /// Decrypts the whole asset and splits it on '\n'; nothing is cached and comment lines are
    /// kept.
    /// </summary>
    public static string[] loadStrings(string source)
    {
       TextAsset data =ZalsaRexManager.loadAsset<TextAsset>(source);
        string[] resArray = new string[0];
        string str = data.text;
        str = CCComTools.DecryptDES(str);
        resArray = str.Split('\n');
        Resources.UnloadAsset(data);
        return resArray;
    }

    /// <summary>
    /// start sets both how many leading lines are skipped and how many leading cells of each row
    /// are dropped: with start 1, a header line and the first column are ignored. Results are
    /// cached by source alone, so a later call with another start gets the first result.
    /// </summary>
    public static List<List<float>> LoadMatrix(string source, int start = 1)
    {
        if (cacheMatrix_.ContainsKey(source))
        {
            return cacheMatrix_[source];
        }
        var tmp = "";
        TextAsset data = ZalsaRexManager.loadAsset<TextAsset>(source);
        tmp = CCComTools.DecryptDES(data.text);
        Resources.UnloadAsset(data);
        List<List<float>> result = new List<List<float>>();
        using (StringReader reader = new StringReader(tmp))
        {
            int startTmp = start;
            while (startTmp-- > 0)
                reader.ReadLine();

            string line = reader.ReadLine();

            while (line != null)
            {
                if (line.StartsWith("//"))
                {
                    line = reader.ReadLine();
                    continue;
                }
                List<float> vec = new List<float>();
                string[] values = line.Split('\t');
                for (int i = start; i < values.Length; i++)
                {
                    // Invariant culture makes '.' the decimal separator whatever the device
                    // locale; a cell that is not a number throws FormatException.
                    float f = float.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture);
                    vec.Add(f);
                }
                result.Add(vec);
                line = reader.ReadLine();
            }

        }
        cacheMatrix_.Add(source, result);
        return result;
    }

    /// <summary>
    /// Clears only the entity cache; matrices stay cached.
    /// </summary>
    public static void ReleaseAllCache()
    {
        cache_.Clear();
    }

    public void removeCacheByType(Type type)
    {
        // Matches the key built through LoadFromSourceOrCache(Type): for a type named Item the
        // source is Data/Tables/Item and the key becomes Data/Tables/ItemItem.
        string key = "Data/Tables/" + type.Name + type.Name;
        if (cache_.ContainsKey(key))
        {
            cache_.Remove(key);
        }
    }

    public override CCEnity[] LoadFromSourceOrCache(Type type, string source)
    {
        return LoadFromSourceOrCache(type, source, null);
    }

    /// <summary>
    /// When text is given it is parsed as already-decrypted content instead of loading source, yet
    /// the result is still cached under source plus the type name.
    /// </summary>
    public override CCEnity[] LoadFromSourceOrCache(Type type, string source, string text)
    {
        string key = source + type.Name;
        if (cache_.ContainsKey(key))
        {
            return cache_[key];
        }

        List<CCEnity> result = new List<CCEnity>();

        var tmp = "";

        if (text != null)
        {
            tmp = text;
        }
        else
        {
            TextAsset data = ZalsaRexManager.loadAsset<TextAsset>(source);
            tmp = CCComTools.DecryptDES(data.text);
            Resources.UnloadAsset(data);
        }
        using (StringReader reader = new StringReader(tmp))
        {
            string[] cols = reader.ReadLine().Split('\t');

            var _ASCII = new System.Text.ASCIIEncoding();
            for (int i = 0; i < cols.Length; i++)
            {
                var col = cols[i];
                var coltmp = col.Trim();
                if (col.Length < 1)
                    continue;
                // ASCIIEncoding turns any non-ASCII character into byte 63, the same byte as '?',
                // so either kind of leading character is cut from the name.
                byte[] array = _ASCII.GetBytes(col.Substring(0, 1));              
                if (array[0] == 63)
                {
                    coltmp = col.Substring(1);
                }

                if (coltmp.Length != col.Length)
                {
                    Debug.LogWarning(string.Format("CCTableReader::LoadFromSourceOrCache: found some space on col name \"{0}\" in {1} ", col, source));
                }
                cols[i] = coltmp;
            }
            reader.ReadLine();

            string line = reader.ReadLine();

            while (line != null)
            {
                if (line.StartsWith("//"))
                {
                    line = reader.ReadLine();
                    continue;
                }

                string[] values = line.Split('\t');

                // Rows whose cell count differs from the header, blank lines included, are dropped
                // with a warning instead of failing the load.
                if (values.Length == 0 || values.Length != cols.Length)// 不能有空行
                {
                    line = reader.ReadLine();
                    Debug.LogWarning(string.Format("CCTableReader::LoadFromSourceOrCache: found empty or wrong col count rows in \"{0}\" ", source));
                    continue;
                }

                tmpData.Clear();
                for (int i = 0; i < values.Length; i++)
                {
                    string colKey = cols[i];
                    string value = values[i];
                    var valuetmp = value.Trim();
                    if (valuetmp.Length != value.Length)
                    {
                        Debug.LogWarning(string.Format("CCTableReader::LoadFromSourceOrCache: found some space on col value \"{0}\":\"{1}\" in \"{2}\" ", colKey, value, source));
                    }
                    value = valuetmp;
                    value = CCEscape.parse(value);
                    // Add throws if two header columns share a name.
                    tmpData.Add(colKey, value);
                }

                // type needs a public parameterless constructor and must derive from CCEnity, or
                // creation or the unarchive call fails.
                CCEnity enity = Activator.CreateInstance(type) as CCEnity;
                enity.unarchive(tmpData, this);
                result.Add(enity);

                line = reader.ReadLine();
            }
            reader.Close();
        }

        CCEnity[] results = result.ToArray();

        cache_.Add(key, results);

        return results;
    }

    public override CCEnity[] LoadFromSourceOrCache(Type type)
    {
        return LoadFromSourceOrCache(type, "Data/Tables/" + type.Name);
    }

    public override T[] LoadFromSourceOrCache<T>()
    {
        CCEnity[] enitys = LoadFromSourceOrCache(typeof(T));
        List<T> ts = new List<T>();
        foreach (CCEnity enity in enitys)
        {
            ts.Add((T)(object)enity);
        }
        return ts.ToArray();
    }

    /// <summary>
    /// Keeps only entities whose int value in column name equals id; the whole table is still
    /// loaded and cached first.
    /// </summary>
    public override T[] LoadFromSourceOrCache<T>(string name, int id)
    {
        CCEnity[] enitys = LoadFromSourceOrCache(typeof(T));
        List<T> ts = new List<T>();
        foreach (CCEnity enity in enitys)
        {
            if (enity.getValue<int>(name) == id)
            {
                ts.Add((T)(object)enity);
            }
        }
        return ts.ToArray();
    }
}
