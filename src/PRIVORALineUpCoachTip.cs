/*
 * Shows a team's three coach slots (chief, assistant and rent) and two fetter items that link the
 * assistant and rent coaches to the chief. LoadData first binds the team to each coach that is
 * present. It then hands each slot its coach and slot type. A null team leaves every child as it
 * was.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpCoachTip : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected PRIVORALineUpCoachTipItem chiefCoachTipItem_;

    [SerializeField]
    protected PRIVORALineUpCoachTipItem assistantCoachTipItem_;

    [SerializeField]
    protected PRIVORALineUpCoachTipItem rentCoachTipItem_;

    [SerializeField]
    private PRIVORACoachFetterItem assistantChiefFetterItem_;

    [SerializeField]
    private PRIVORACoachFetterItem rentChiefFetterItem_;

    public GameObject centerNewBg;

    private void Awake()
    {
        // When a runtime patch is registered under this id, it replaces the whole body. Both
        // methods here follow that pattern, each with its own id.
        if (IFix.WrappersManagerImpl.IsPatched(9970))
        {
            IFix.WrappersManagerImpl.GetPatch(9970).__Gen_Wrap_2(this);
            return;
        }

        #region 改版操作新增方法
        // In the debug state the new-layout background is hidden.
        if (CMM.current.getDebugState())
        {
            // 测试服测试使用
            centerNewBg.SetActive(false);
            return;
        }
        #endregion
    }

    public void LoadData(PRIVORATeamData teamData)
    {
        if (IFix.WrappersManagerImpl.IsPatched(9923))
        {
            IFix.WrappersManagerImpl.GetPatch(9923).__Gen_Wrap_7(this, teamData);
            return;
        }

        if (teamData == null)
        {
            return;
        }

        // Coaches are bound to the team before the slot items load, so anything read through a
        // coach's team is already set. Null coaches are skipped here but are still passed to the
        // items below, which then draw an empty slot.
        if (teamData.getLineupChiefCoach != null)
        {
            teamData.getLineupChiefCoach.setTeam(teamData);
        }
        if (teamData.getLineupAssistantCoach != null)
        {
            teamData.getLineupAssistantCoach.setTeam(teamData);
        }
        if (teamData.rentCoach != null)
        {
            teamData.rentCoach.setTeam(teamData);
        }

        chiefCoachTipItem_.LoadData(teamData.getLineupChiefCoach, PRIVORACoachItemType.ChiefCoach);
        assistantCoachTipItem_.LoadData(teamData.getLineupAssistantCoach, PRIVORACoachItemType.AssistantCoach);
        rentCoachTipItem_.LoadData(teamData.rentCoach, PRIVORACoachItemType.RentCoach);

        assistantChiefFetterItem_.LoadDataAssitantChief(teamData, true);
        rentChiefFetterItem_.LoadDataRentChief(teamData, true);
    }
}
