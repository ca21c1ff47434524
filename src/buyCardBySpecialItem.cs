/*
 * Parses four comma-separated string columns into List<int> caches on first read and keeps them,
 * so later edits to the strings are not seen. isConstains picks its rule from typeId. With typeId
 * 1 it accepts any id absent from removeIds; with any other typeId it accepts only ids listed in
 * selectIds. qualitys and composeIds are parsed the same way and exposed publicly.
 */
using System.Collections.Generic;

public class buyCardBySpecialItem : CCTableEnity {

    [CCTableCol]
    public int id;
    [CCTableCol]
    public int typeId;
    [CCTableCol]
    public string quality;
    [CCTableCol]
    public string composeId;
    [CCTableCol]
    public int priorityLevel;
    [CCTableCol]
    public string removeIds;
    [CCTableCol]
    public string selectIds;

    [CCIgnore]
    private List<int> qualitys_;
    [CCIgnore]
    private List<int> composeIds_;
    [CCIgnore]
    private List<int> removeIds_;
    [CCIgnore]
    private List<int> selectIds_;

    [CCIgnore]
    public List<int> qualitys {
        get {
            // Empty parts are skipped, so "3,,5," yields [3, 5] and an empty string yields an
            // empty list. A part that is not an integer makes int.Parse throw and leaves the cache
            // set to a partly filled list.
            if (qualitys_ == null) {
                qualitys_ = new List<int>();
                if (quality != "") {
                    string[] idsStr = quality.Split(',');
                    for (int i = 0, li = idsStr.Length; i < li; i++) {
                        if (idsStr[i] != "")
                            qualitys_.Add(int.Parse(idsStr[i]));
                    }
                }
            }
            return qualitys_;
        }
    }

    [CCIgnore]
    public List<int> composeIds {
        get {
            if (composeIds_ == null) {
                composeIds_ = new List<int>();
                if (composeId != "") {
                    string[] idsStr = composeId.Split(',');
                    for (int i = 0, li = idsStr.Length; i < li; i++) {
                        if (idsStr[i] != "")
                            composeIds_.Add(int.Parse(idsStr[i]));
                    }
                }
            }
            return composeIds_;
        }
    }

    /// <summary>
    /// The two private lists are read only by isConstains.
    /// </summary>
    [CCIgnore]
    private List<int> removeIdList
    {
        get
        {
            if (removeIds_ == null)
            {
                removeIds_ = new List<int>();
                if (removeIds != "")
                {
                    string[] idsStr = removeIds.Split(',');
                    for (int i = 0, li = idsStr.Length; i < li; i++)
                    {
                        if (idsStr[i] != "")
                            removeIds_.Add(int.Parse(idsStr[i]));
                    }
                }
            }
            return removeIds_;
        }
    }

    [CCIgnore]
    private List<int> selectIdList
    {
        get
        {
            if (selectIds_ == null)
            {
                selectIds_ = new List<int>();
                if (selectIds != "")
                {
                    string[] idsStr = selectIds.Split(',');
                    for (int i = 0, li = idsStr.Length; i < li; i++)
                    {
                        if (idsStr[i] != "")
                            selectIds_.Add(int.Parse(idsStr[i]));
                    }
                }
            }
            return selectIds_;
        }
    }

    /// <summary>
    /// Example: typeId 1 with removeIds "4,9" rejects 4 and accepts 5. typeId 2 with an empty
    /// selectIds rejects every id.
    /// </summary>
    public bool isConstains(int id)
    {
        if (typeId == 1)
        {
            return !removeIdList.Contains(id);
        }
        else {
            return selectIdList.Contains(id);
        }
    }
}
