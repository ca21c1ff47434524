/*
 * Fills one log row with the club name, the hour and minute formatted by desc[0], and the points
 * formatted by desc[2] for boss entries or desc[1] otherwise. A null log closes the row instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankSocietyRecordItem : MonoBehaviour
{
    [SerializeField]
    protected Text Name_;

    [SerializeField]
    protected Text Time_;

    [SerializeField]
    protected Text Content_;

    [SerializeField]
    protected string[] desc;

    public void load(PRIVORASocietyRankLog log,int index)
    {
        if(log != null)
        {
            Name_.text = log.clubName;
            Time_.text = string.Format(desc[0], log.time.Hour, log.time.Minute);
            if(log.isBoss)
            {
                Content_.text = string.Format(desc[2], log.point);
            }else
            {
                Content_.text = string.Format(desc[1], log.point);
            }
        }else
        {
            UIDFCExtend.PRIVORAClose(transform, true);
        }
    }
}
