/*
 * Drives one collection page of player cards. onLoadData stores the CardHandBook and starts
 * getCardIds, which syncs a GetPokedexWrapper request and passes the owned ids, a notify count,
 * the new ids and the finished list to loadData. Subclasses override loadData with their own id
 * arrays to light up slots. Start wires the reward and reveal buttons to short messages and turns
 * the background effect on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
#pragma warning disable 0649
public class BookCard : CCMaskBehaviour
{
    /// <summary>
    /// Default id list. Each subclass shown here replaces it at the start of its loadData, and the
    /// order of its ids sets which button slot each id maps to.
    /// </summary>
    public  int    []           card= { 31, 46, 52, 55, 58, 65, 82, 110, 127, 254};//正式猜球员数组id


    [SerializeField]
    protected GameObject bai_;

    [SerializeField]
    protected Button Btn_;//神卡按钮

    [SerializeField]
    protected Slider slider_;//图鉴收集进度条

    [SerializeField]
    protected Text sliderText_;//收集的进度Text值

    [SerializeField]
    protected Button Btn_get;//领取图鉴按钮

    [SerializeField]
    protected Button ShenKa;//点击神卡揭晓

    public CardHandBook cardhandbook_;//用于记录图鉴信息

    public int[] finishPokedex_;

    public GameObject BgFx;

    [SerializeField]
    protected GameObject JieSuoFx_;

    private void Start()
    {
        Btn_get.onClick.AddListener(GetCard);
        ShenKa.onClick.AddListener(Click);
        OnOrOffBackFx(true);
    }

    /// <summary>
    ///领取图鉴奖励（暂未开放）
    /// </summary>
    void GetCard()
    {
        CMM.current.ui.showSingletonMessage(l.localize("暂未开放，敬请期待"), 1.5f);
    }

    /// <summary>
    /// 协程用于联网更新数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator getAwards()
    {
        var req = new GetPokedexAwardsWrapper();
        req.pokedexSmallId = cardhandbook_.id;
        yield return StartCoroutine(req.sync());
        // On a server error the coroutine ends before syncToMemory, so neither memory nor the UI
        // changes.
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();
        Debug.Log(req.cardId);
        // The id returned by the sync is turned into a Card entity and shown on a
        // SignNewBallerBoard.
        var card = CCEntityFactory.create<Card>(req.cardId);
        CMM.current.ui.show<SignNewBallerBoard>().loadData(card);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 更新图鉴数据
    /// </summary>
    /// <returns></returns>
    IEnumerator getCardIds()
    {
        var req = new GetPokedexWrapper();
        req.pokedexSmallId = cardhandbook_.id;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();
        // The count is read from notifyPokedexNum at cardhandbook_.id - 1, so handbook ids are
        // used as 1-based indexes: id 3 reads element 2.
        this.loadData(req.havePokedex, GM.current.playerClub.notifyPokedexNum[this.cardhandbook_.id - 1], req.newPokedex, this.cardhandbook_, req.finishPokedex);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The handbook must be stored before the coroutine starts, because getCardIds reads its id on
    /// its first step.
    /// </summary>
    public virtual void onLoadData(CardHandBook cardHandBook)
    {
        cardhandbook_ = cardHandBook;
        StartCoroutine(getCardIds());
    }

    //前12按钮
    public virtual void loadData(int[]cardids,int count,int []newPokedex, CardHandBook cardHandBook,int[]finishPokedex)
    {
        cardhandbook_ = cardHandBook;

        // With an empty id list the progress slider is set back to 0.
        if (card.Length == 0)
        {
            slider_.value = 0;
        }
        else
        {
            foreach (var id_ in card)
            {
                foreach (var a in cardids)
                {
                    if (id_ == a)
                    {
                        
                    }
                }
            }
        }

        foreach (var id_ in card)
        {
            foreach (var a in newPokedex)
            {
                if (id_ == a)
                {
                   
                }
            }
        }
    }

    public virtual void OnOrOffBackFx(bool active)
    {
        // Turned off by subclasses when a card detail board is opened from a slot.
        BgFx.gameObject.SetActive(active);
    }

    public void Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("集齐图鉴，获得神级巨星！"), 1.5f);
    }
}
