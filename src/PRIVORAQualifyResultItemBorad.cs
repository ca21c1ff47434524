/*
 * Shows the qualifying-round prop panel. loadData sets the title, creates one cell per prop of the
 * given goods type, and starts a countdown to the prop-use deadline. Start wires the buttons and,
 * when allowed, places the worn cheering-jersey model under role3D. A cell reports a pick through
 * loadItemInfo. The use button then sends that pick to the server; on success the result board
 * gets the new rank score and the panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资格赛奖励道具展示面板
/// </summary>
public class PRIVORAQualifyResultItemBorad:MonoBehaviour {
    [SerializeField] protected Button useBtn;
    [SerializeField] protected Button closeBtn;
    [SerializeField] protected Transform contentTrans_;
    [SerializeField] protected Transform role3D;
    [SerializeField] protected Text titleTet;
    /// <summary>
    /// Only two entries are read: index 0 is the win title and index 1 is used for every other prop
    /// type.
    /// </summary>
    [SerializeField] protected string [] title;
    [SerializeField] protected PRIVORACountDownOne countDownOne_;
    
    // 助威球衣
    private PRIVORAAssistantJerseyFashion assistantJersey;
    // 记录选择下表
    private int selectIndex_ = -99;
    
    /// <summary>
    /// Set by loadData and read after a successful use, so loadData must run before the use button
    /// is pressed.
    /// </summary>
    private PRIVORAQualifyResultBorad privoRaQualifyResultBorad_;

    private void Start() {
        closeBtn.onClick.AddListener(closeClick);
        useBtn.onClick.AddListener(useClcik);
        
        // 加载助威球衣，3D模型
        if (!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel) {
            // Either early return leaves role3D empty; the buttons are already wired above.
            return;
        }
        assistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
        if (assistantJersey == null) {
            return;
        }
        // The prefab path comes from the worn jersey's modelName, so it must match a prefab under
        // Prefabs/PRIVORADressingGirl.
        GameObject go = Instantiate(PRIVORAGameManager.loadAsset<GameObject>(string.Format("Prefabs/PRIVORADressingGirl/{0}", assistantJersey.modelName)));
        go.transform.SetParent(role3D.transform, false);
        DFCgirlClothChose girlRole = go.GetComponent<DFCgirlClothChose>();
        girlRole.changeCloth(assistantJersey, 0);
    }

    /// <summary>
    /// 新道具资格赛加载数据
    /// </summary>
    public void loadData(PRIVORACoreGamePropType type,PRIVORAQualifyResultBorad privoRaQualifyResultBorad, PRIVORAQualifyResulthWrapper privoRaQualifyResulth) {
        if(type == PRIVORACoreGamePropType.resultWin){
            titleTet.text = title[0];
        }else{
            titleTet.text = title[1];
        }

        privoRaQualifyResultBorad_ = privoRaQualifyResultBorad;

        // Props whose goodsType equals the enum value, highest id first. An empty result creates
        // no cells, but the countdown still starts.
        PRIVORACoreGameProp [] privoRaCoreGameProps = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>()
            .Where(a => a.goodsType == (int) type).OrderByDescending(a => a.id).ToArray();
        for (int i = 0, max = privoRaCoreGameProps.Length; i < max; i++) {
            CMM.current.ui.show<PRIVORAQualifyResultItemCell>("Prefabs/UI/Lineup/", contentTrans_)
                .loadData(privoRaCoreGameProps[i], this);
        }
        // Whole seconds left until the deadline, truncated by the int cast: an end time 90.7 s
        // after serverTime gives 90.
        var waitTime = (int)(privoRaQualifyResulth.waitUsePropEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;

        countDownOne_.CountDown(waitTime, this.transform);


    }

    /// <summary>
    /// 加载物品信息
    /// </summary>
    public void loadItemInfo(int index) {
        // Receives a prop id from the cell, not a list position; useClcik sends it as itemId.
        selectIndex_ = index;
        PRIVORAQualifyResultItemCell[] itemBorad = contentTrans_.GetComponentsInChildren<PRIVORAQualifyResultItemCell>();
        foreach (PRIVORAQualifyResultItemCell row in itemBorad) {
            row.SetBgImg(index);
        }
    }
    
    /// <summary>
    /// 使用新道具
    /// </summary>
    private void useClcik() {
        // Catches the initial -99 and any id of zero or less, so nothing is sent until a cell has
        // been picked.
        if (selectIndex_ <= 0) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有选择使用物品"), 1.5f);
            return;
        }
        // Blocks repeat presses while a request is in flight.
        if (isClick) {
            return;
        }
        isClick = true;
        StartCoroutine(IEUseCLick());
    }

    private bool isClick = false;
    private IEnumerator IEUseCLick() {
        PRIVORAUsePropWrapper privoraUsePropWrapper = new PRIVORAUsePropWrapper();
        privoraUsePropWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        privoraUsePropWrapper.itemId = selectIndex_;
        yield return StartCoroutine(privoraUsePropWrapper.sync());
        if (privoraUsePropWrapper.hasServerError) {
            // Cleared only on failure, so the player can retry; on success the panel closes
            // instead.
            isClick = false;
            yield break;
        }
        privoraUsePropWrapper.syncToMemory();
        privoRaQualifyResultBorad_.changeScore(privoraUsePropWrapper.getRankScore);
        closeClick();
    }

    public void closeClick() {
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
}
