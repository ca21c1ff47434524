/*
 * Random attribute bonuses and fetter data sent by the server for one item. initServerFetters has
 * to run before the lookup methods, because they read realFetterIds, which stays null until
 * fetterIds arrives non-empty. GetCompleteServerCardFetters also writes openFlag and fetterNumber
 * back onto each entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PRIVORARandomAttrs : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public float energy;
    [PRIVORAAsyncResponse]
    public float speed;
    [PRIVORAAsyncResponse]
    public float header;
    [PRIVORAAsyncResponse]
    public float shootStrength;
    [PRIVORAAsyncResponse]
    public float shoot;
    [PRIVORAAsyncResponse]
    public float passBall;
    [PRIVORAAsyncResponse]
    public float dribbling;
    [PRIVORAAsyncResponse]
    public float spot;
    [PRIVORAAsyncResponse]
    public float compete;
    [PRIVORAAsyncResponse]
    public float tackle;
    [PRIVORAAsyncResponse]
    public float catchSaves;
    [PRIVORAAsyncResponse]
    public float kickOff;
    [PRIVORAAsyncResponse]
    public int[] positionPropIds;
    [PRIVORAAsyncResponse]
    public ServerCardFetter[] fetterIds;

    List<ServerCardFetter> completeCardFetterList = new List<ServerCardFetter>();

    [PRIVORAIgnore]
    public ServerCardFetter[] realFetterIds;

    public void initServerFetters()
    {
        // A null or empty fetterIds leaves realFetterIds as it was.
        if (this.fetterIds != null && this.fetterIds.Length > 0)
        {
            this.realFetterIds = this.fetterIds;
        }
    }

    public ServerCardFetter GetServerCardFetter(int fetterId)
    {
        if (this.realFetterIds != null && this.realFetterIds.Length > 0)
        {
            int serverFetterLength = this.realFetterIds.Length;
            for (int i = 0; i < serverFetterLength; i++)
            {
                // Matches on the entry's inherited id and returns the first hit, or null when
                // nothing matches or no fetters were set.
                if (this.realFetterIds[i].id == fetterId)
                {
                    return this.realFetterIds[i];
                }
            }
        }
        return null;
    }

    public ServerCardFetter[] GetCompleteServerCardFetters()
    {
        if (this.realFetterIds != null && this.realFetterIds.Length > 0)
        {
            int length = this.realFetterIds.Length;
            // The list is a reused field, so it is cleared before refilling, and a fresh array is
            // returned to the caller.
            completeCardFetterList.Clear();
            for (int i = 0; i < length; i++)
            {
                PRIVORACardFetter cf = PRIVORAEntityFactory.create<PRIVORACardFetter>(this.realFetterIds[i].id);
                if (cf != null)
                {
                    // getCardfetterNumber receives the entry's fetterLength. A result of 2, for
                    // example, marks the entry open and adds it to the result, while 0 marks it
                    // closed. Entries with no table row keep their old flags.
                    int number = cf.getCardfetterNumber(this.realFetterIds[i].fetterLength);
                    if (number > 0)
                    {
                        completeCardFetterList.Add(this.realFetterIds[i]);
                    }
                    this.realFetterIds[i].openFlag = number > 0 ? 1 : 0;
                    this.realFetterIds[i].fetterNumber = number;
                }
            }
        }
        return completeCardFetterList.ToArray();
    }
}
