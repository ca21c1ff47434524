/*
 * Notice shown after the sign-up countdown ends. It greets the club by name and prints the date
 * from server time. Closing it opens a GuideCommunitySpeak with a fixed id and then closes the
 * notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueSignUpNoticeBoard : MonoBehaviour
{
    
    [SerializeField]
    protected Text clubText_;
    [SerializeField]
    protected Text timeText_;
    [SerializeField]
    protected Button closeBtn_;

    void Start()
    {

        CMM.current.playSoundEffect("Audio/specialAward");

        clubText_.text = (string.Format(l.localize("尊敬的{0}俱乐部您好，"), GM.current.playerClub.name));

        // The date comes from server time, not from the device clock.
        timeText_.text = (string.Format(l.localize("{0}年{1}月{2}日"), GM.current.playerClub.serverCurrentTime.Year, GM.current.playerClub.serverCurrentTime.Month,
             GM.current.playerClub.serverCurrentTime.Day));

        closeBtn_.onClick.AddListener(click);
    }

    void click()
    {//报名成功，指引点击小红点
        CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 5144 });

        transform.CCClose(true);
    }
}
