/*
 * Shows a report form for one player and submits it. LoadData must run before a submit, since
 * SendMsg reads the stored club info. A submit needs either non-blank text or at least one ticked
 * toggle. The text and the ticked toggle positions are sent through PRIVORAReportWrapper, then a
 * thank-you message is shown and the board destroys itself.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAReportBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text name_;   
    [SerializeField]//举报玩家    
    protected Toggle[] toggles_;
    [SerializeField]
    protected InputField reportText_;
    [SerializeField]
    protected Button reportButton_;

    private PRIVORAResultLogClubInfo privoRaResultLogClubInfo_;
    private bool isExe = false;
   
    // Use this for initialization
    void Awake()
    {
        reportButton_.onClick.AddListener(OnReportClick);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="privoRaResultLogClubInfo"></param>
    public void LoadData(PRIVORAResultLogClubInfo privoRaResultLogClubInfo)
    {
        privoRaResultLogClubInfo_ = privoRaResultLogClubInfo;
        name_.text = DFCI.DFClocalize("举报玩家：") + privoRaResultLogClubInfo.name;
    }
    /// <summary>
    /// 举报确认按钮
    /// </summary>
    void OnReportClick()
    {
        // Blank text passes as long as at least one toggle is on.
        if (reportText_.text.Trim()=="" && !isSelected())
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请选择举报信息便于我们核实"), 1.5f);
            return;
        }
        string content = reportText_.text.Trim();
        List<int> reportIndexs = new List<int>();
        // Reasons are sent as the positions of the ticked toggles in toggles_, so reordering
        // toggles changes what the server receives.
        for (int i = 0,max=toggles_.Length; i < max; i++)
        {
            if (toggles_[i].isOn)
            {
                reportIndexs.Add(i);
            }
        }
        StartCoroutine(SendMsg(content,reportIndexs.ToArray()));
    }

    IEnumerator SendMsg(string content,int []reportIndexs)
    {
        // isExe drops further submits while a request is in flight.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        // Robot clubs skip the request but still get the success message and close the board.
        if (!DFCGM.current.PRIVORAPlayerClub.isRobot(privoRaResultLogClubInfo_.clubId))
        {
            PRIVORAReportWrapper lst = new PRIVORAReportWrapper();
            lst.clubId = privoRaResultLogClubInfo_.clubId;
            lst.content = content;
            lst.reportIndexs = reportIndexs;
            yield return StartCoroutine(lst.sync());
            if (lst.hasServerError)
            {
                // On a server error the flag is cleared so the player can retry, and the board
                // stays open.
                isExe = false;
                yield break;
            }
            lst = null;
        }
        isExe = false;
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您成功提交举报信息，感谢您对良好的游戏环境的贡献。"), 1.5f);
        DestroyImmediate(gameObject);
    }

    bool isSelected()
    {
        for (int i = 0, max = toggles_.Length; i < max; i++)
        {
            if(toggles_[i].isOn)
            {
                return true;
            }
        }
        return false;
    }
}
