using System.Collections.Generic;
using LitJson;

/// <summary>
/// A formation as the match service hands it over: one row per position, with the columns of
/// PRIVORAFormationPosInfo as keys.
/// </summary>
public class FormationData
{
    public PRIVORAFormationPosInfo[] positions;

    public FormationData(JsonData rows)
    {
        positions = new PRIVORAFormationPosInfo[rows.Count];
        for (int i = 0; i < rows.Count; i++)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            foreach (string key in rows[i].Keys)
            {
                row.Add(key, rows[i][key].ToString());
            }
            positions[i] = new PRIVORAFormationPosInfo();
            positions[i].unarchive(row, PRIVORATableReader.current);
        }
    }
}
