/*
 * Button that switches between the normal and elite career-match boards. Start resolves which
 * transform to close, wires the click and sets visibility. checkEnable decides visibility from the
 * global mode flag and the player's progress. SyncClick floats the target mode's name, waits,
 * closes the resolved transform and opens the other mode's board.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 普通和精英模式切换
/// </summary>
public class SwitchLevel : CCButtonClickBehaviour
{
    [SerializeField]
    private bool closeSelf_;


    private Button button_;

    public GameObject GuideFX;

    /// <summary>关闭时的父对象</summary>
    private Transform parent_;

    private string floatingText_;

    private void Start()
    {
        button_ = GetComponent<Button>();
        parent_ = transform.parent;
        // Unless closeSelf_ is set, a grandparent carrying a CCMaskBehaviour is closed instead of
        // the direct parent, so the mask closes together with the board.
        if (!closeSelf_ && parent_.parent != null && parent_.parent.GetComponent<CCMaskBehaviour>() != null)
        {
            parent_ = parent_.parent;
        }
        button_.onClick.AddListener(Click);
        checkEnable();
    }

    public void checkEnable()
    {
        // In elite mode the button always shows. In normal mode it needs an open career big id
        // above 1 and a club level of 7 or more, so id 2 with level 6 hides it.
        if(CCGlobalVariable.isCurrentNormalLevel_ && GM.current.playerClub.getCurrentOpenCareerBigId() > 1 && GM.current.playerClub.level >= 7){            
            gameObject.SetActive(true);
        }else if(!CCGlobalVariable.isCurrentNormalLevel_){
            gameObject.SetActive(true);
        }else{
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 同步点击
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        if (CCGlobalVariable.isCurrentNormalLevel_)
        {
            floatingText_ = "精英模式";
            StartCoroutine(floatingTextAnimation(0.1f));
            // The 0.8 second wait gives the floating text, which appears after 0.1 seconds, time
            // to show before the board closes.
            yield return new WaitForSeconds(0.8f);
            
            UIExtend.CCClose(parent_, true);
            CMM.current.ui.show<EliteCarrerMatchBoard>();
        }
        else
        {
            floatingText_ = "普通模式";
            StartCoroutine(floatingTextAnimation(0.1f));
            yield return new WaitForSeconds(0.8f);
            
            UIExtend.CCClose(parent_, true);
            CMM.current.ui.show<CareerMatchBoard>();
        }
        
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 动画文本延时出现
    /// </summary>
    /// <param name="d">延时时间</param>
    /// <returns></returns>
    private IEnumerator floatingTextAnimation(float d)
    {
        yield return new WaitForSeconds(d);
        RectTransform mySelf = transform.GetComponent<RectTransform>();
        // Each newline-separated part gets its own NumberFX, spaced 0.5 seconds apart; the texts
        // set in SyncClick contain no newline, so only one effect appears.
        string[] values = floatingText_.ToString().Split('\n');

        for (int index = 0; index < values.Length; index++)
        {
            NumberFX fx = CMM.current.ui.show<NumberFX>(mySelf);
            fx.text = values[index];
            yield return new WaitForSeconds(0.5f);
        }
    }
}
