/*
 * Fills the working lineup's three coach slots straight from the current player club's chief,
 * assistant and rent coaches, each tagged with its slot type. Unlike the tip view, it takes no
 * team argument and does not bind a team to the coaches first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpCoachWorking : PRIVORAMaskBehaviour
{
    [SerializeField]
    private PRIVORALineUpCoachItem chiefCoachItem_;

    [SerializeField]
    private PRIVORALineUpCoachItem assistantCoachItem_;

    [SerializeField]
    private PRIVORALineUpCoachItem rentCoachItem_;

    public void LoadData()
    {
        #region 改版操作新增方法
        if (IFix.WrappersManagerImpl.IsPatched(9972))
        {
            IFix.WrappersManagerImpl.GetPatch(9972).__Gen_Wrap_2(this);
            return;
        }
        #endregion

        this.chiefCoachItem_.LoadData(DFCGM.current.PRIVORAPlayerClub.getLineupChiefCoach, PRIVORACoachItemType.ChiefCoach);
        this.assistantCoachItem_.LoadData(DFCGM.current.PRIVORAPlayerClub.getLineupAssistantCoach, PRIVORACoachItemType.AssistantCoach);
        this.rentCoachItem_.LoadData(DFCGM.current.PRIVORAPlayerClub.rentCoach, PRIVORACoachItemType.RentCoach);
    }
}
