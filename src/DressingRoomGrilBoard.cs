/*
 * Shows the club's assistant in a dressing-room view with her 3D model, the lineup's total
 * ability, and a toggle between her normal and fashion outfits. Start fetches fashion clothes from
 * the server; after that both outfit panels load and ShowAbillity computes the ability total and
 * places the model. The model comes from a shared object pool and is swapped only when the
 * outfit's model id changes; otherwise the existing model just changes clothes. The toggle sends
 * the new clothes state to the server and, on success, redraws the model from the updated state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UniLinq;

public class DressingRoomGrilBoard : CCMaskBehaviour
{
    /// <summary>
    /// Panel for the normal outfit; its assistantJersey is the fallback whenever the fashion one is
    /// not shown.
    /// </summary>
    public AssistantJerseyReplacement NormalAssistantJersey;
    /// <summary>
    /// Its assistantJersey is null when there is no fashion outfit, which both the model choice and
    /// the toggle check.
    /// </summary>
    public AssistantJerseyReplacement FashionAssistantJersey;
    [SerializeField]
    private Image abilityChangeImage_;
    [SerializeField]
    private Sprite upSprite_;
    [SerializeField]
    private Sprite downSprite_;
    [SerializeField]
    private Text totalAbility_;
    [SerializeField]
    private Button closeBtn_;

    [SerializeField]
    protected Transform baller3D_;

    [SerializeField]
    private Button changeShowBtn_;
    [SerializeField]
    private Text changeShowText_;

    public GameObject real3DBallerObj_;
    //显示中的模型
    private GameObject current3DObj_;


    private AssistantJersey selectAssistantJersey;
    /// <summary>
    /// Resting position of the arrow; both bobbing animations are placed relative to it.
    /// </summary>
    private Vector3 startPos_;
    /// <summary>
    /// Model id of the pooled model now shown; -1 never matches, so the first call always loads
    /// one.
    /// </summary>
    private int model = -1;
    private void Start()
    {
        startPos_ = abilityChangeImage_.transform.localPosition;
        abilityChangeImage_.gameObject.SetActive(false);
        closeBtn_.onClick.AddListener(closeClick);
        changeShowBtn_.onClick.AddListener(changeShowlick);
        loadInfo();
    }
    private void loadInfo()
    {
        StartCoroutine(FashionCloths());
    }
    IEnumerator FashionCloths()
    {
        GetSecretaryFashionClothWrapper getwrapper = new GetSecretaryFashionClothWrapper();
        yield return StartCoroutine(getwrapper.sync());
        // On a server error the coroutine stops before the panels load, so the ability total and
        // model are not set.
        if (getwrapper.hasServerError)
        {
            yield break;
        }
        getwrapper.syncToMemory();
        NormalAssistantJersey.loadInfo();
        FashionAssistantJersey.loadInfo();
        ShowAbillity();
    }
    /// <summary>
    /// Ability total from the previous call; 0 means none yet, so the first call shows no arrow.
    /// </summary>
    private int oldVal;
    public void ShowAbillity()
    {
        Card[] tmpVal = GM.current.playerClub.getLineupCards(GM.current.playerClub.lineup, null);
        int nowCount = getLineupCardsAbillity(tmpVal);
        if (oldVal != 0)
        {
            abilityChangeImage_.gameObject.SetActive(true);
            if (oldVal > nowCount)
            {
                CMM.current.playSoundEffect("Audio/lineupAbilityDown");
                abilityChangeImage_.sprite = downSprite_;
                abilityChangeImage_.gameObject.SetActive(true);
                // Cancels any arrow animation from an earlier call and resets alpha, since an
                // earlier fade leaves it at 0.
                abilityChangeImage_.transform.stopAllAction();
                abilityChangeImage_.transform.CCSetAllAlpha(1);
                Vector3 targetPos = startPos_ + Vector3.up * 5;
                // Moves from startPos_+5 to startPos_-5 over 0.2s then snaps back, ten times, for
                // about 2 seconds.
                abilityChangeImage_.transform.runAction(
                            new CCSequence(
                                new CCRepeat(
                                    new CCSequence(new CCMoveTo(targetPos - Vector3.up * 10, 0.2f),
                                                   new CCMoveTo(targetPos, 0)), 10)));
                // Runs alongside the bobbing: after 2 seconds it fades out over 0.1s and hides the
                // arrow.
                abilityChangeImage_.transform.runAction(
                            new CCSequence(
                                new CCDelayTime(2f), 
                                new CCFadeTo(0, 0.1f),
                                new CCCallFunc(() =>
                                {
                                    abilityChangeImage_.gameObject.SetActive(false);
                                })));
            }
            else if (oldVal < nowCount)
            {
                CMM.current.playSoundEffect("Audio/lineupAbilityUp");
                abilityChangeImage_.sprite = upSprite_;
                abilityChangeImage_.gameObject.SetActive(true);
                abilityChangeImage_.transform.stopAllAction();
                abilityChangeImage_.transform.CCSetAllAlpha(1);
                // Mirror of the drop case: moves upward from startPos_-5 to startPos_+5 and snaps
                // back.
                Vector3 targetPos = startPos_ - Vector3.up * 5;
                abilityChangeImage_.transform.runAction(
                            new CCSequence(
                                new CCRepeat(
                                    new CCSequence(new CCMoveTo(targetPos + Vector3.up * 10, 0.2f),
                                                   new CCMoveTo(targetPos, 0)), 10)));

                abilityChangeImage_.transform.runAction(
                            new CCSequence(
                                new CCDelayTime(2f), 
                                new CCFadeTo(0, 0.1f),
                                new CCCallFunc(() =>
                                {
                                    abilityChangeImage_.gameObject.SetActive(false);
                                })));
            }
        }
        totalAbility_.text = nowCount.ToString();
        // Kept for the comparison on the next call.
        oldVal = nowCount;
        SetAssistantJersey3DObj();
    }

    private void SetAssistantJersey3DObj()
    {
        // Fashion is shown only when the state is 1 and a fashion outfit exists; otherwise the
        // normal outfit is used, even in state 1.
        if (GM.current.playerClub.clothesState == 1 && FashionAssistantJersey.assistantJersey != null)
        {
            selectAssistantJersey = FashionAssistantJersey.assistantJersey;
        }
        else
        {
            selectAssistantJersey = NormalAssistantJersey.assistantJersey;
        }
        setCurrent3DObj(selectAssistantJersey);
        // The label is chosen by the same condition as the outfit above.
        changeShowText_.text = (GM.current.playerClub.clothesState == 1 && FashionAssistantJersey.assistantJersey != null ? "显示服装" : "显示时装");
    }

    private int getLineupCardsAbillity(Card[] cards)
    {
        // The indexed Select scores each card for its slot i in the formation; the cast applies to
        // the sum before the multiplication, e.g. a sum of 150 gives 1050.
        return (int)Enumerable.Select(cards,
                                (a, i) => a.getAbilityValueByFormation(GM.current.playerClub.lineup.formation, i)).Sum() * 7;
    }

    private void setCurrent3DObj(AssistantJersey assistantJersey)
    {
        // Loads a model only when the outfit's model id differs from the one shown; with the same
        // model, only the clothes change below.
        if (assistantJersey.model != model)
        {
            string assetPath = "Prefabs/DressingGirl/" + assistantJersey.modelName;
            // Built with the (Clone) suffix Unity appends to instantiated copies, matching the
            // object name that push later uses as the key.
            string poolName = assistantJersey.modelName + "(Clone)";
            real3DBallerObj_ = GM.current.objectPool.pop(poolName, assetPath, baller3D_.transform);
            // The layer is set on the root and every child so the whole model is on the 3D layer.
            real3DBallerObj_.layer = LayerMask.NameToLayer("3D");
            var objs = real3DBallerObj_.GetComponentsInChildren<Transform>();
            foreach (var child in objs)
            {
                child.gameObject.layer = LayerMask.NameToLayer("3D");
            }
            model = assistantJersey.model;
        }
        if (real3DBallerObj_ != null)
        {
            // Applies the outfit on every call, whether or not a new model was loaded.
            real3DBallerObj_.GetComponent<girlClothChose>().changeCloth(assistantJersey, 0);
        }
        // The replaced model goes back to the pool under its own name instead of being destroyed.
        if (current3DObj_ != real3DBallerObj_)
        {
            if (current3DObj_ != null)
            {
                GM.current.objectPool.push(current3DObj_.name, current3DObj_);
            }
            current3DObj_ = real3DBallerObj_;
        }
    }
    private void closeClick()
    {
        // Before closing, the assistant is set to the left position and the main screen's girl is
        // redrawn.
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Left;
        zhujiemian.current.choose3DGirl();
        self.CCClose(true);
    }
    private bool canClick = true;
    #region 显示时装
    private void changeShowlick()
    {
        // Blocks the toggle only in the normal state with no fashion outfit; in state 1 it can
        // always toggle back.
        if (GM.current.playerClub.clothesState == 0 && FashionAssistantJersey.assistantJersey == null)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您还没有时装！"), 1.5f);
            return;
        }
        StartCoroutine(ClubClothState());
    }
    
    IEnumerator ClubClothState()
    {
        // canClick drops further clicks while a request is pending and is restored on both the
        // error and success paths.
        if (!canClick) yield break;
        canClick = false;
        // Flips 0 to 1 and any other state to 0.
        int normal = GM.current.playerClub.clothesState == 0 ? 1 : 0;
        ClubClothStateWrapper wrapper = new ClubClothStateWrapper();
        wrapper.clothesState = normal;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            canClick = true;
            yield break;
        }
        wrapper.syncToMemory();
        // The state is taken from the wrapper after syncing so the redraw below uses it.
        GM.current.playerClub.clothesState = wrapper.clothesState;
        SetAssistantJersey3DObj();
        canClick = true;
    }
    #endregion
}
