/*
 * Shows one row of the guild task list. loadData stores the rule, the task and the daily record,
 * and shows the name, quality sprite, progress and a state label. Clicking the row finds the
 * GuildTaskBoard above it and asks it to select this row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildTaskItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Text TimesText_;
    [SerializeField]
    protected Text stateText_;
    [SerializeField]
    protected Button selectBtn_;
    [SerializeField]
    protected Image quality_;
    public GameObject select_;
    public SocietyTaskRule taskRule_;
    public SocietyTask stask_;
    public TaskSocietyDaily taskSocietyDaily_;


    void Awake()
    {
        selectBtn_.onClick.AddListener(click);
    }

    public void loadData(SocietyTaskRule taskRule, SocietyTask stask,TaskSocietyDaily taskSocietyDaily )
    {
        taskRule_ = taskRule;
        stask_ = stask;
        taskSocietyDaily_ = taskSocietyDaily;
        nameText_.text = taskRule_.name;
        quality_.sprite = CMM.current.ui.createSprite(ClassType.SocietyTaskColor, taskRule_.taskQuality);
        // Progress text is the task's finish count over the rule's total; for example, 2 and 5
        // give "2/5".
        int number = stask .totalFinish;
        int totalnumber = taskRule_.totalFinish;
        TimesText_.text = string.Format("{0}/{1}", number, totalnumber);
        // The label index comes from two state levels. An uncompleted task maps its daily record:
        // none or UnReceive gives 0, Receive or Complete gives 1, Rewarded gives 2. A completed
        // task gives 3, and any other task state uses its enum value directly.
        int index = (int)stask.state;
        switch (stask.state)
        {
            case SocietyTaskState.Uncompleted:
                if (taskSocietyDaily_ == null)
                {
                    index = 0;
                }
                else
                {
                    switch (taskSocietyDaily_.state)
                    {
                        case ClubSocietyTaskState.UnReceive:
                            index = 0;
                            break;
                        case ClubSocietyTaskState.Receive:
                        case ClubSocietyTaskState.Complete:
                            index = 1;
                            break;
                        case ClubSocietyTaskState.Rewarded:
                            index = 2;
                            break;
                    }
                }
                break;
            case SocietyTaskState.Completed:
                index = 3;
                break;
        }
        stateText_.text = m_state[index];
    }

    string[] m_state = {"可接取", "已接取", "已完成", "已过期"};

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The board is found by walking up the parents, so the row is expected to sit under a
        // GuildTaskBoard.
        UIExtend.CCFindInParents<GuildTaskBoard>(transform).doSelectItem(this);
    }
}
