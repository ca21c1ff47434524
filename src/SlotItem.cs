/*
 * Defines one ball in a rolling slot column and the tween duration shared by all balls. loadInfo
 * or onEnter sets the ball's team and country sprite. Only onEnter caches the RectTransform that
 * MoveTo and TweenMoveTo use, so it must run before them. Positions lie on a vertical grid of 180
 * units per slot. MoveTo jumps at once, while TweenMoveTo animates either linearly or with a
 * bounce past the target and back.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
 
public class SlotData
{
    /// <summary>
    /// Duration in seconds of each tween step; being static, a change alters every ball at once.
    /// </summary>
    public static float speed = 0.1f;

}

//滚动小球
public class SlotItem   : MonoBehaviour
{
    /// <summary>
    /// 图片
    /// </summary>
    [SerializeField]
    protected Image image_;
    [SerializeField]
    protected Button button_;
    /// <summary>
    /// 图片的索引
    /// </summary>
    public int index_;
    /// <summary>
    /// Assigned only in onEnter; MoveTo and TweenMoveTo use it.
    /// </summary>
    RectTransform rt;
    private GoldenAwardsTeam[] goldenAwardsTeams_;
    private GoldenAwardsTeam goldenAwardsTeam_;
    public Transform parentBoard_;

    GoldenAwardsBoard goldenAwardsBoard_;
    void Start()
    {
        button_.onClick.AddListener(button_Click);  //添加按钮委托
        goldenAwardsBoard_ = transform.CCFindInParents<GoldenAwardsBoard>();
    }

    /// <summary>
    /// Unlike onEnter, this does not cache rt.
    /// </summary>
    public void loadInfo(GoldenAwardsTeam goldenAwardsTeam)
    {
        goldenAwardsTeam_ = goldenAwardsTeam;
        image_.sprite = CMM.current.ui.createSprite<CardCountry>(goldenAwardsTeam.resId);
    }

    #region 奖返小球滚动
    /// <summary>
    /// 修改小球的类型
    /// </summary>
    /// <param name="type"></param>
    public  void SetSlotContentType(int type)
    {

    }
    /// <summary>
    /// 赋值卡片信息
    /// </summary>
    /// <param name="goldenAwardsTeam"></param>
    public void onEnter(GoldenAwardsTeam goldenAwardsTeam)
    {
        goldenAwardsTeam_ = goldenAwardsTeam;
        image_.sprite = CMM.current.ui.createSprite<CardCountry>(goldenAwardsTeam.resId);
        rt = gameObject.GetComponent<RectTransform>();
    }
    public void SetSlotContentPosition(Vector2 pos)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
        gameObject.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 移动到某个位置
    /// </summary>
    /// <param name="seq"></param>
    public void MoveTo(int seq)
    {
        // MoveTo(n) lands on the same y that TweenMoveTo gives n - 1: for n = 6, 6 * 180 - 360 =
        // 720 = 5 * 180 - 180.
        rt.anchoredPosition = new Vector2 (0, seq * 180 - 360);
    }
    /// <summary>
    /// 滚动
    /// </summary>
    /// <param name="seq"></param>
    /// <param name="isLinear"></param>
    public void TweenMoveTo(int seq,bool isLinear)
    {
        if (isLinear)
        {
            TweenMove(rt,rt.anchoredPosition, new Vector2(0, seq * 180-180));
        }
        else
        {
            // The ball first goes half a slot past the target, then back: for seq 2 it moves to y
            // = 90, then to 180.
            TweenMove2Back(rt,rt.anchoredPosition, new Vector2(0, (seq - 0.5f) * 180 - 180), new Vector2(0,(seq * 180-180)));

        }
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="rt"></param>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    private void TweenMove(RectTransform rt,Vector2 pos1,Vector2 pos2)
    {
        rt.anchoredPosition = pos1;
        // The tween starts from pos1, which callers pass as the current position, and lasts
        // SlotData.speed seconds.
        rt.DOAnchorPos(pos2, SlotData.speed).SetEase(Ease.Linear);
    }
    /// <summary>
    /// 移动并且回弹
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    /// <param name="pos3"></param>
    void TweenMove2Back(RectTransform tr,Vector2 pos1, Vector2 pos2, Vector2 pos3)
    {
        tr.anchoredPosition = pos1;
        // The two steps run back to back, so the bounce takes twice SlotData.speed.
        var Sequence = DOTween.Sequence();
        Sequence.Append(tr.DOAnchorPos(pos2, SlotData.speed).SetEase(Ease.Linear));
        Sequence.Append(tr.DOAnchorPos(pos3, SlotData.speed).SetEase(Ease.Linear));
        Sequence.Play();
    }
    //计时
    IEnumerator DelayAction(float dTime, System.Action callback)
    {
        yield return new WaitForSeconds(dTime);
        callback();
    }
    #endregion
    void button_Click()
    {
   
    }
}
