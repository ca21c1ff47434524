/*
 * Drives one selectable team entry in a card-group list. loadData shows the team name from a
 * DrawTeamShow built for the team id, and gives the entry at index 0 the selected sprite. A click
 * plays a sound, passes the team id to the flag display and the DrawBoard, then reports this
 * entry's index so highlights can be switched through OnBtnClick. While timeStart is set, Update
 * counts dd/hh/mm/ss down once per second. When all four reach zero, it hides the time label and
 * asks the parent DrawBoard to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class CardGroupItem : MonoBehaviour
{
    [SerializeField]
    private Text name_;
    [SerializeField]
    private Text time_;
    [SerializeField]
    protected Button button_;
    [SerializeField]
    protected string[] descs_;
    [SerializeField]
    protected Sprite[] sprite_;
    [SerializeField]
    public DrawCardFlagShow drawCardFlagShow_;
    [SerializeField]
    public DrawBoard drawBoad_;

    bool timeStart = false;
    int dd;
    int hh;
    int mm;
    int ss;
    float elapsedTime_;
    TeamCardInfo teamInfoArray_;
    int index_;

    void Start()
    {
		button_.onClick.AddListener(button_click);
    }

    public void loadData(TeamCardInfo teamInfoArray,int index)
    {
        index_ = index;
        teamInfoArray_ = teamInfoArray;
        DrawTeamShow show = CCEntityFactory.create<DrawTeamShow>(teamInfoArray.teamId);
        // Strips every character outside the CJK ideograph range U+4E00–U+9FA5, so digits, Latin
        // letters, spaces and punctuation in the team name are dropped.
        name_.text = Regex.Replace(show.team, "[^\u4e00-\u9fa5]", "");
        if (index==0)
        {
            button_.image.sprite = sprite_[1];
        }
    }

    void refresh()
    {
       DrawBoard drawBoad = gameObject.transform.CCFindInParents<DrawBoard>();
        if (drawBoad!=null)
        {
            drawBoad.RefreshCardGroup();
        }
    }

    void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // Ticks only after more than one second has built up, and resetting to 0 discards
            // whatever time went past the second.
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                // Borrows from the next larger unit when the smaller one is zero. For example, 1d
                // 0h 0m 0s becomes 0d 23h 59m 59s on the next tick and is shown as 23:59:59.
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            if (dd <= 0)
                            {
                                timeStart = false;
                                time_.text = "";
                                time_.gameObject.SetActive(false);
                                refresh();
                            }
                            else
                            {
                                dd--;
                                hh = 23;
                                mm = 59;
                                ss = 59;
                            }
                        }
                        else
                        {
                            hh--;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        mm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss--;
                }
                // Skipped on the tick that ended the countdown, so the cleared label is not
                // written again. While days remain, only days and hours are shown.
                if (timeStart)
                {
                    if (dd > 0)
                    {
                        time_.text = dd.ToString().PadLeft(dd.ToString().Length, '0') + "天" + hh.ToString().PadLeft(hh.ToString().Length, '0') + "时";
                    }
                    else
                    {
                        time_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
                    }

                }
            }
        }

    }

    /// <summary>
    /// Reads teamInfoArray_, so loadData must have run before the first click.
    /// </summary>
    void button_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        drawCardFlagShow_.loadData(teamInfoArray_.teamId);
        drawBoad_.refreshCardGroupListEnumerator(teamInfoArray_.teamId, 1);

        drawBoad_.OnClickItem(index_);
    }

    public void OnBtnClick(bool btn)
    {
        button_.image.sprite = btn == true ? sprite_[1] : sprite_[0];
    }
}
