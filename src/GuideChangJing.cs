/*
 * Plays a scripted dialogue scene with an animated character. loadData takes a list of guide state
 * ids, and each button click advances one entry: it sets the text and speaker and starts an
 * animation coroutine, and the click after the last entry closes the view. Guide states and face
 * presets are read once in Awake and then looked up by id. Each step's coroutine waits, plays a
 * voice, raises an Animator bool and applies face blend-shape weights. After the action time it
 * clears the bool, restores face preset 10 and turns on blinking, which Update drives frame by
 * frame.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuideChangJing : CCMaskBehaviour
{
    /// <summary>
    /// Ids of the dialogue steps. currentIndex is the index of the next step to show, and it is -1
    /// while none is loaded.
    /// </summary>
    public int[] guideIds_ = new int[] { };
    public int currentIndex = -1;

    [SerializeField]
    protected Button handPosButton_;       // 下一步按钮
    [SerializeField]
    protected Text context_;               // 对话
    [SerializeField]
    protected Text name_;                  // 说话人
    [SerializeField]
    protected SkinnedMeshRenderer clothRenderer_;      // 服饰
    [SerializeField]
    protected SkinnedMeshRenderer faceRenderer_;       // 表情
    public Animator babydress;                   // 宝宝动画
    public float blendSpeed = 1;
    public string voice = "";
    /// <summary>
    /// Animator bool raised by the previous step, kept so it can be cleared when the next step
    /// interrupts it; "0" means none.
    /// </summary>
    private string lastActionId = "0";

    protected GuideState[] guideStates_;
    protected BabyFace[] babyFace_;

    public bool openCloseEyes;
    /// <summary>
    /// Handle of the running step coroutine, kept so that a new step or the final click can stop
    /// it.
    /// </summary>
    private IEnumerator exeAnimatorIEnumerator;
    /// <summary>
    /// secs, close and isOk hold the state of the blink cycle run in Update.
    /// </summary>
    private float secs;

    private bool close;
    private bool isOk;
    protected void Awake()
    {
        handPosButton_.onClick.AddListener(click);

        guideStates_ = CCEntityFactory.createBySource<GuideState>();
        babyFace_ = CCEntityFactory.createBySource<BabyFace>();
    }

    // 加载数据
    public void loadData(int[] guideIds)
    {
        guideIds_ = guideIds;
        // With an empty array, currentIndex keeps its previous value, so a first load of an empty
        // list leaves it at -1 and refreshId does nothing.
        if (guideIds_.Length >= 1)//剧情长度大于等于1则 进度值从0开始
        {
            currentIndex = 0;
        }
        refreshId();
    }

    /// <summary>
    /// 刷新动画 预留
    /// </summary>
    protected virtual void refreshId()
    {
        if (currentIndex != -1)
        {
            // Each step shows the state whose id matches the current entry, and its text, name,
            // face and animation all come from that record.
            GuideState guideState = guideStates_.FirstOrDefault(a => a.id == guideIds_[currentIndex]);
            if (null != context_)
            {
                context_.text = guideState.context;
                voice = "";
                if (guideState.voice != null)
                {
                    voice = "Audio/BabyAudio/" + guideState.voice;
                }
                // For these three state ids, the context is a format string whose {0} is filled
                // from the per-account local disk data, keyed by channel, area and account ids. If
                // no data is stored, the raw text stays.
                if (guideState.id == 5130 || guideState.id == 112 || guideState.id == 114)
                {
                    UserLocalDiskData userlocalDicData_ = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");
                    if (userlocalDicData_ != null)
                    {
                        context_.text = string.Format(guideState.context, userlocalDicData_.freeFirstDiamonDrawCard);
                    }
                }
            }
            if (null != name_)
            {
                name_.text = guideState.name;
            }

            var babyFace = babyFace_.FirstOrDefault(a => a.id == guideState.faceId);

            // Stopping the previous coroutine means its own reset of the Animator bool never runs,
            // so the next line clears that bool explicitly.
            if (exeAnimatorIEnumerator != null)
            {
                StopCoroutine(exeAnimatorIEnumerator);
            }

            if (lastActionId != "0") babydress.SetBool(lastActionId, false);
            lastActionId = guideState.actionId;

            exeAnimatorIEnumerator = exeAnimator(guideState.actionId, guideState.actionTime, guideState.waitTime, babyFace, voice);

            StartCoroutine(exeAnimatorIEnumerator);

            // The index is advanced after the step starts, so currentIndex equal to
            // guideIds_.Length marks that every entry has been shown.
            currentIndex++;
        }
    }

    protected virtual void click()
    {
        // 不是最后一步
        if (this.currentIndex <= this.guideIds_.Length - 1)
        {
            this.refreshId();
        }
        // 最后一步
        else
        {
            if (exeAnimatorIEnumerator != null)
                StopCoroutine(exeAnimatorIEnumerator);

            StartCoroutine(OnHandPosClick());
        }
    }

    /// <summary>
    /// 最后一步点击
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator OnHandPosClick()
    {
        UIExtend.CCClose(transform, true);
        yield return new WaitForEndOfFrame();
    }

    protected void changeDressing()
    {
        // Default texture name, used when no assistant jersey can be loaded or none is worn.
        string resid = "1001_1";

        if (GM.current.playerClub.CanLoadAssistantJerseyModel)
        {
            //获取正在使用的装备
            AssistantJersey assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
            if (assistantJersey != null)
            {
                resid = assistantJersey.resId.ToString();
            }
        }

        // 服饰资源
        var textureFilename = string.Format("_GameResources/Baby/dress/{0}", resid);
        Texture texture = ZalsaRexManager.loadAsset<Texture>(textureFilename);
        if (null != clothRenderer_)
        {
            // The texture goes on the second material slot of the cloth renderer.
            clothRenderer_.materials[1].mainTexture = texture;
        }
    }

    [SerializeField]
    protected Transform flagTrans_;
    private void changeFlag()
    {
        string flagPath = "";
        int matchLevel = 1;
        if (GM.current.playerClub.leagueMatchLevel < 1)
        {
            matchLevel = 1;
        }

        var leagueMatchesName_ = CCEntityFactory.create<LeagueMatchesName>(matchLevel);
        if (leagueMatchesName_ != null)
        {
            flagPath = "Prefabs/Flag/" + leagueMatchesName_.flag;
        }
        if (null != flagTrans_)
        {
            var dressGo = Instantiate(ZalsaRexManager.loadAsset<GameObject>(flagPath));
            dressGo.transform.SetParent(flagTrans_.transform, false);

            // The spawned flag and all of its children take the character's layer so that they
            // render under the same layer settings.
            int layer = babydress.gameObject.layer;
            foreach (Transform t in dressGo.GetComponentsInChildren<Transform>())
                t.gameObject.layer = LayerMask.NameToLayer(LayerMask.LayerToName(layer));
        }
    }

    /// <summary>
    /// 驱动动画
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator exeAnimator(string actionId, float actionTime, float waitTime, BabyFace babyFace, string voice = "")
    {
        // A zero or negative waitTime starts the step at once.
        if (waitTime > 0)
        {
            yield return new WaitForSeconds(waitTime);
        }
        if (voice != "")
        {
            CMM.current.PlaySoundEffectBaby(voice);
        }
        if (actionId != "0")
        {
            babydress.SetBool(actionId, true);
        }
        if (actionId == "HuiQi")
        {
            changeFlag();
        }

        // The twelve preset weights map to blend-shape indices 0 to 11 in order.
        int[] faceBlendShapes = new int[] { babyFace.face1, babyFace.face2, babyFace.face3, babyFace.face4, babyFace.face5, babyFace.face6, babyFace.face7, babyFace.face8, babyFace.face9, babyFace.face10, babyFace.face11, babyFace.face12 };

        for (int i = 0; i < faceBlendShapes.Length; i++)
        {
            // Zero weights are skipped, so those shapes keep whatever weight they had before. The
            // reset after the action time writes all twelve, zeros included.
            if (faceBlendShapes[i] != 0)
            {
                faceRenderer_.SetBlendShapeWeight(i, faceBlendShapes[i]);
            }
        }

        // actionTime is in seconds. The cleanup below runs only if the coroutine is not stopped
        // first.
        yield return new WaitForSeconds(actionTime * 1f);
        {
            if (actionId != "0")
            {
                babydress.SetBool(actionId, false);
            }
            // Face preset 10 is restored after every completed action. If it is absent, the face
            // keeps the step's weights.
            BabyFace babyFace1 = babyFace_.FirstOrDefault(a => a.id == 10);
            if (babyFace1 != null)
            {
                int[] faceBlendShapes1 = new int[] { babyFace1.face1, babyFace1.face2, babyFace1.face3, babyFace1.face4, babyFace1.face5, babyFace1.face6, babyFace1.face7, babyFace1.face8, babyFace1.face9, babyFace1.face10, babyFace1.face11, babyFace1.face12 };

                for (int i = 0; i < faceBlendShapes1.Length; i++)
                {
                    faceRenderer_.SetBlendShapeWeight(i, faceBlendShapes1[i]);
                }
            }


            // Blinking starts only after the first completed step and is not switched off anywhere
            // in this class.
            openCloseEyes = true;
        }
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (openCloseEyes)
        {
            if (!isOk)
            {
                if (!close)
                {
                    // In the closing phase, shapes 0 and 1 are eased toward 120 with a factor of
                    // 20 times unscaled delta time, so they pass 100 within a few frames and close
                    // flips. The weight can stop a little above 100.
                    if (faceRenderer_.GetBlendShapeWeight(0) <= 100f)
                    {
                        var a = Mathf.Lerp(faceRenderer_.GetBlendShapeWeight(0), 120f, Time.unscaledDeltaTime * 20f);
                        faceRenderer_.SetBlendShapeWeight(0, a);
                        faceRenderer_.SetBlendShapeWeight(1, a);
                    }
                    else
                    {
                        close = true;
                    }
                }
                else
                {
                    // The opening phase eases both shapes back toward 0 more slowly, with a factor
                    // of 8, until the weight drops below 1, and then marks the blink done.
                    if (faceRenderer_.GetBlendShapeWeight(0) >= 1)
                    {
                        var a = Mathf.Lerp(faceRenderer_.GetBlendShapeWeight(0), 0, Time.unscaledDeltaTime * 8f);
                        faceRenderer_.SetBlendShapeWeight(0, a);
                        faceRenderer_.SetBlendShapeWeight(1, a);
                    }
                    else
                    {
                        close = false;
                        isOk = true;
                    }
                }
            }

            // After a blink, secs counts up to 2 seconds of unscaled time, and then isOk and secs
            // reset so the next frame starts another blink. While a blink is in progress, this
            // branch keeps secs at 0.
            if (isOk && secs < 2)
            {
                secs += Time.unscaledDeltaTime;
            }
            else
            {
                isOk = false;
                secs = 0;
            }
        }
    }
}
