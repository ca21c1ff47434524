/*
 * Shows the list of city match types. On wake it marks the player club as in a city match with no
 * qualify result and no player list, plays the waiting music and wires the three buttons. Start
 * runs one loading coroutine. That coroutine fetches the match counts, writes them to the club,
 * then spawns one row per entry in cityMatchTypeInfos, pairing each with the config at the same
 * index and the first owned consume item of goodsType 107, if there is one. Closing restores the
 * community music and then closes the board.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using SerializeField = UnityEngine.SerializeField;

public class PRIVORACityMatchListBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected RectTransform content_;

    [SerializeField] protected Button closeBtn;

    [SerializeField] protected Button ruleButton_;

    [SerializeField] protected Button rankBtn_;

    [SerializeField] protected Text times_;

    /// <summary>
    /// Handle of the running load coroutine, kept so Start can stop an earlier run before starting
    /// a new one.
    /// </summary>
    IEnumerator IeLoadData_;

    void Awake()
    {
        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        CMM.current.playBackgroudMusic("Audio/Qualify/waiting");
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.City;
        DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos = null;
        closeBtn.onClick.AddListener(closeClick);
        ruleButton_.onClick.AddListener(RuleClick);
        rankBtn_.onClick.AddListener(rankClick);
    }

    void Start()
    {
        if (IeLoadData_ != null)
        {
            StopCoroutine(IeLoadData_);
        }
        IeLoadData_ = IELoadData();
        StartCoroutine(IeLoadData_);
    }

    public IEnumerator IELoadData()
    {
        var op = new PRIVORAGetCityMatchInfoWrapper();
        yield return StartCoroutine(op.sync());
        // On a server error the board stays empty: neither the count text nor any rows are set.
        if (op.hasServerError)
        {
            yield break;
        }

        // Copies the fetched counts into PRIVORAPlayerClub; the text below reads them from there,
        // so this must run first.
        op.syncToMemory();
        
        // Shows remaining over total: with total 5 and cur 2 the text ends in (3/5).
        times_.text = string.Format("每日可参赛次数（{0}/{1}）", DFCGM.current.PRIVORAPlayerClub.totalCityMatchTime - DFCGM.current.PRIVORAPlayerClub.curCityMatchTime, DFCGM.current.PRIVORAPlayerClub.totalCityMatchTime);
        // Owned consume items with goodsType 107, sorted by id ascending; only the first one is
        // passed to the rows.
        var goods = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).Where(a => a.type == PRIVORAClassType.PRIVORAConsumeItem && ((PRIVORAConsumeItem)a).goodsType == 107).OrderBy(a => a.id).ToArray();

        var bysources = PRIVORAEntityFactory.createBySource<PRIVORACityMatchData>();

        if (DFCGM.current.PRIVORAPlayerClub.cityMatchTypeInfos != null)
        {
            if (bysources != null)
            {
                for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.cityMatchTypeInfos.Length; i++)
                {
                    var item = CMM.current.ui.show<PRIVORACityMatchItem>(
                        "Prefabs/UI/CityMatch/", content_);
                    // Rows and configs are matched by index, so with 3 type infos and 2 configs
                    // the third row gets a null config.
                    var config = i < bysources.Length ? bysources[i] : null;
                    // With no matching item, each row gets null and false instead of the first
                    // item and true.
                    if (goods.Length > 0)
                    {
                        item.LoadData(DFCGM.current.PRIVORAPlayerClub.cityMatchTypeInfos[i], config, goods[0], true);
                    }
                    else
                    {
                        item.LoadData(DFCGM.current.PRIVORAPlayerClub.cityMatchTypeInfos[i], config, null, false);
                    }
                }
            }
        }
        
        yield break;
    }

    void closeClick()
    {
        CMM.current.playBackgroudMusic("Audio/Home/community");
        UIDFCExtend.PRIVORAClose(transform);
    }

    public void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.PRIVORACityMatch);
        board.setTitleText(DFCI.DFClocalize("城市邀请赛规则"));
    }
    
    
    private void rankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/");
        board.initBoard(PRIVORARankType.PRIVORARankCity);
    }
}
