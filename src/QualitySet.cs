/*
 * Runs a settings panel with a UI page and a physics page, each a QualContentBase, plus switches
 * for background music and sound effects. The tab handlers hide the previous page, move the
 * selected sprite to the new tab, show the new page and reload it from one cached QualitySetData.
 * That data is read from disk under a channel_area_account key, or filled with defaults, on first
 * use. Toggle components reach the same object through GM.current.qualitySet and edit it in memory
 * until setQulityData saves it. Sound handlers change audio components on CMM.current and save
 * SysDiskData at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QualitySet : CCMaskBehaviour
{
    [SerializeField]
    protected Button closeButton;
    [SerializeField]
    protected Button uiShowButton;
    [SerializeField]
    protected Button physicsButton;
    [SerializeField]
    protected Button defaultButton;

    [SerializeField]
    protected Sprite selectedSprite;
    [SerializeField]
    protected Sprite normalSprite;

    [SerializeField]
    protected Button soundOpen_;
    [SerializeField]
    protected Button soundClose_;
    [SerializeField]
    protected Button effectOpen_;
    [SerializeField]
    protected Button effectClose_;
    [SerializeField]
    protected GameObject soundTegOpen;
    [SerializeField]
    protected GameObject soundTegClose;
    [SerializeField]
    protected GameObject effectTegOpen;
    [SerializeField]
    protected GameObject effectTegClose;
    [SerializeField]
    protected Button close_;

    [SerializeField]
    protected QualContentBase uiData;
    [SerializeField]
    protected QualContentBase physicsData;

    /// <summary>
    /// Page currently shown; stays null until Start calls onUiShow, and onDefault does nothing
    /// while it is null.
    /// </summary>
    private QualContentBase lastQualData_;
    private RectTransform uiContent_;
    private RectTransform physicsContent_;

    /// <summary>
    /// Previous tab's page and button image, kept so the next tab click can hide and unhighlight
    /// them; both start null, which setEnableOrDisable and the check in each tab handler tolerate.
    /// </summary>
    private RectTransform lastContent_;
    private Image lastSelectedButton_;

    private Image uiShowButton_;
    private Image physicsButton_;

    /// <summary>
    /// Disk key prefix of channel id, area id and account id joined by underscores, e.g. 3, 7 and
    /// 42 give "3_7_42", so quality data is stored as "3_7_42_QualitySetData"; the sound handlers
    /// reuse the last value built here without rebuilding it.
    /// </summary>
    private String soleStr;

    /// <summary>
    /// Raised while a page is reloaded or reset, so ToggleSelectBase ignores toggle changes made
    /// during that time and they are not written back as user choices.
    /// </summary>
    [HideInInspector]
    public bool loadBusy;

    private SysDiskData sysDiskData;

    private void onUiShow()
    {
        // Hides whatever page was shown before; on the first call from Start lastContent_ is null
        // and this does nothing.
        setEnableOrDisable(lastContent_, false);

        if (lastSelectedButton_)
        {
            lastSelectedButton_.sprite = normalSprite;
        }
        // The new tab gets the selected sprite only after the old one was set back to normal, so
        // one tab at a time is highlighted.
        uiShowButton_.sprite = selectedSprite;
        lastSelectedButton_ = uiShowButton_;

        lastContent_ = uiContent_;
        setEnableOrDisable(lastContent_, true);

        lastQualData_ = uiData;

        loadBusy = true;
        // reLoad gets the shared data, loaded or defaulted on first use, so the page shows the
        // values currently held for this user.
        lastQualData_.reLoad(loadQulityData());
        loadBusy = false;
    }

    /// <summary>
    /// Same sequence as onUiShow, applied to the physics page and button.
    /// </summary>
    private void onPhysics()
    {
        setEnableOrDisable(lastContent_, false);
        if (lastSelectedButton_)
        {
            lastSelectedButton_.sprite = normalSprite;
        }
        physicsButton_.sprite = selectedSprite;
        lastSelectedButton_ = physicsButton_;
        
        lastContent_ = physicsContent_;
        setEnableOrDisable(lastContent_, true);
        lastQualData_ = physicsData;

        loadBusy = true;
        lastQualData_.reLoad(loadQulityData());
        loadBusy = false;
    }

    private void onDefault()
    {
        if (!lastQualData_)
        {
            return;
        }

        loadBusy = true;
        // Resets the shown page through deFault and saves the quality data straight away rather
        // than waiting for close.
        lastQualData_.deFault(loadQulityData());
        setQulityData();
        loadBusy = false;

        // The handlers are called directly so audio sources, on/off markers and SysDiskData all
        // switch back on together; each also plays the button sound.
        effectOpenClick();
        soundOpenClick();
    }

    private void onClose()
    {
        // Saves the quality data, then in the core game scene only calls
        // CoreGameManager.settingLight.
        setQulityData();
        settingCoreGame();
    }

    private void settingCoreGame()
    {
        if (CMM.current.CurrentSceneLevel == CMSceneLevel.CoreGame)
        {
            CoreGameManager.current.settingLight();
        }
    }

    private void setEnableOrDisable(Transform tran, bool v)
    {
        // Unity's overloaded bool test skips a null or destroyed transform instead of throwing.
        if (tran && tran.gameObject)
        {
            tran.gameObject.SetActive(v);
        }
    }

    private QualitySetData qualitySetData_;
    /// <summary>
    /// Returns one cached instance: the first call reads it from disk or builds defaults, later
    /// calls return the same object, so toggle edits add up in it until setQulityData saves it.
    /// </summary>
    public QualitySetData loadQulityData()
    {
        if (qualitySetData_ == null)
        {
            soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            qualitySetData_ = DiskDataFactory.createFromDisk<QualitySetData>(soleStr + "_QualitySetData");
            // Nothing saved for this user yet: build defaults such as a target frame rate of 45
            // and LOD bias 0.3, with the feature flags below at State.False, which the toggles
            // store when a feature is shown.
            if (qualitySetData_ == null)
            {
                qualitySetData_ = new QualitySetData();

                qualitySetData_.targetFrameRate = 45;
                qualitySetData_.timeScale = 1f;
                qualitySetData_.pixelLightCount = 1;

                qualitySetData_.shadowsCascades = 0;
                qualitySetData_.shadowDistance = 1f;
                qualitySetData_.blendWeights = 0;
                qualitySetData_.vSyncCount = 0;
                qualitySetData_.lodBias = 0.3f;
                qualitySetData_.maximumLODLevel = 0;
                qualitySetData_.particleRaycastBudget = 0;

                qualitySetData_.isSkill = (int)State.False;
                qualitySetData_.isAppearance = (int)State.False;
                qualitySetData_.isSlowCamera = (int)State.False;
                qualitySetData_.isCelebrateCamera = (int)State.False;
                
                qualitySetData_.isYellowCard = (int)State.False;
                qualitySetData_.isUIAnimator = (int)State.False;

                // The show flags on GM.current are turned on only on this first-time path; data
                // read from disk leaves them as they are.
                GM.current.showUIAnimator = true;
                GM.current.showSkill = true;
                GM.current.showLight = true;
                GM.current.showAppearence = true;
                GM.current.showSlowCamera = true;
                GM.current.showCelebrateCamera = true;
                GM.current.showYellowCard = true;
            }
        }

        return qualitySetData_;
    }

    public void setQulityData()
    {
        // Nothing to save if the data was never loaded.
        if (qualitySetData_ == null)
        {
            return;
        }

        // Rebuilds the key from the current user so the save lands under the same name
        // loadQulityData reads.
        soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        qualitySetData_.saveResponse(soleStr);
    }

    private void Start()
    {
        // Registers the panel so ToggleSelectBase can find it; toggle changes before this return
        // early.
        GM.current.qualitySet = this;

        // Pages are reached through the RectTransform on each QualContentBase's object, tab
        // highlights through each button's Image.
        uiContent_ = uiData.gameObject.GetComponent<RectTransform>();
        physicsContent_ = physicsData.gameObject.GetComponent<RectTransform>();
        uiShowButton_ = uiShowButton.GetComponent<Image>();
        physicsButton_ = physicsButton.GetComponent<Image>();

        uiShowButton.onClick.AddListener(onUiShow);
        physicsButton.onClick.AddListener(onPhysics);
        defaultButton.onClick.AddListener(onDefault);
        closeButton.onClick.AddListener(onClose);

        soundOpen_.onClick.AddListener(soundOpenClick);
        soundClose_.onClick.AddListener(soundCloseClick);
        effectOpen_.onClick.AddListener(effectOpenClick);
        effectClose_.onClick.AddListener(effectCloseClick);
        close_.onClick.AddListener(click);

        // The physics page starts hidden. onUiShow hides only lastContent_, which is still null at
        // this point.
        setEnableOrDisable(physicsContent_, false);
        onUiShow();

        //音效设置初始化
        soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        // Sound flags store State.False for on and State.True for off; any value other than
        // State.False is treated as off below.
        sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(soleStr + "_SysDiskData");
        if (sysDiskData != null)
        {
            if (sysDiskData.flagOfBackgroudMusic == (int)State.False)
            {
                CMM.current.backgroudMusic.enabled = true;

                soundTegOpen.SetActive(true);
                soundTegClose.SetActive(false);
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;

                soundTegOpen.SetActive(false);
                soundTegClose.SetActive(true);
            }

            // One flag, flagOfsoundEffect, decides all effect sources at once, including backups 6
            // to 10 and commentary.
            if (sysDiskData.flagOfsoundEffect == (int)State.False)
            {
                CMM.current.soundEffect.enabled = true;
                CMM.current.commentary.enabled = true;
                CMM.current.soundEffectBackup1.enabled = true;
                CMM.current.soundEffectBackup2.enabled = true;
                CMM.current.soundEffectBackup3.enabled = true;
                CMM.current.soundEffectBackup4.enabled = true;
                CMM.current.soundEffectBackup5.enabled = true;
				CMM.current.soundEffectBackup6.enabled = true;
				CMM.current.soundEffectBackup7.enabled = true;
				CMM.current.soundEffectBackup8.enabled = true;
				CMM.current.soundEffectBackup9.enabled = true;
				CMM.current.soundEffectBackup10.enabled = true;
                CMM.current.soundEffectBaby.enabled = true;

                effectTegOpen.SetActive(true);
                effectTegClose.SetActive(false);
            }
            else
            {
                CMM.current.soundEffect.enabled = false;
                CMM.current.commentary.enabled = false;
                CMM.current.soundEffectBackup1.enabled = false;
                CMM.current.soundEffectBackup2.enabled = false;
                CMM.current.soundEffectBackup3.enabled = false;
                CMM.current.soundEffectBackup4.enabled = false;
                CMM.current.soundEffectBackup5.enabled = false;
				CMM.current.soundEffectBackup6.enabled = false;
				CMM.current.soundEffectBackup7.enabled = false;
				CMM.current.soundEffectBackup8.enabled = false;
				CMM.current.soundEffectBackup9.enabled = false;
				CMM.current.soundEffectBackup10.enabled = false;
                CMM.current.soundEffectBaby.enabled = false;

                effectTegOpen.SetActive(false);
                effectTegClose.SetActive(true);
            }
        }
        else
        {
            // No saved sound record: show both as on, save a record with every flag at State.False
            // so later clicks update it, and turn background music on.
            sysDiskData = new SysDiskData();

            soundTegOpen.SetActive(true);
            soundTegClose.SetActive(false);
            effectTegOpen.SetActive(true);
            effectTegClose.SetActive(false);

            sysDiskData.flagOfBackgroudMusic = (int)State.False;
            sysDiskData.flagOfsoundEffect = (int)State.False;
            sysDiskData.flagOfsoundEffectBackup1 = (int)State.False;
            sysDiskData.flagOfsoundEffectBackup2 = (int)State.False;
            sysDiskData.flagOfsoundEffectBackup3 = (int)State.False;
            sysDiskData.flagOfsoundEffectBackup4 = (int)State.False;
            sysDiskData.flagOfsoundEffectBackup5 = (int)State.False;
            sysDiskData.flagOfsoundEffectBaby = (int)State.False;
            sysDiskData.flagOfcommentary = (int)State.False;

            sysDiskData.flagOfEnergy12 = (int)State.False;
            sysDiskData.flagOfEnergy18 = (int)State.False;
            sysDiskData.flagOfEnergy21 = (int)State.False;

            sysDiskData.flagOfStore9 = (int)State.False;
            sysDiskData.flagOfStore21 = (int)State.False;

            sysDiskData.flagOfEnergyFull = (int)State.False;
            sysDiskData.flagOfSkillPointFull = (int)State.False;

            sysDiskData.flagOfOnLineRemind = (int)State.False;
            sysDiskData.flagOfArenaMatch = (int)State.False;

            sysDiskData.saveResponse(soleStr);

            CMM.current.backgroudMusic.enabled = true;
        }
    }

    private void Destroy()
    {
        // Removes the listeners added in Start for the two tab buttons, the default button and the
        // close button.
        uiShowButton.onClick.RemoveListener(onUiShow);
        physicsButton.onClick.RemoveListener(onPhysics);
        defaultButton.onClick.RemoveListener(onDefault);
        closeButton.onClick.RemoveListener(onClose);
    }

    /// <summary>
    /// 音效按钮事件
    /// </summary>

    protected void soundOpenClick()
    {
        // Needs sysDiskData from Start; plays the button sound, turns music on and saves
        // State.False at once.
        CMM.current.playSoundEffect("Audio/hitButton");

        CMM.current.backgroudMusic.enabled = true;
        sysDiskData.flagOfBackgroudMusic = (int)State.False;
        sysDiskData.saveResponse(soleStr);

        soundTegOpen.SetActive(true);
        soundTegClose.SetActive(false);
    }

    protected void soundCloseClick()
    {
        // Closing plays no button sound, then turns music off and saves State.True.
        CMM.current.backgroudMusic.enabled = false;
        sysDiskData.flagOfBackgroudMusic = (int)State.True;
        sysDiskData.saveResponse(soleStr);

        soundTegOpen.SetActive(false);
        soundTegClose.SetActive(true);
    }

    protected void effectOpenClick()
    {
        // Cleared before commentary is enabled below, since an AudioSource with playOnAwake starts
        // playing when it becomes enabled.
        CMM.current.commentary.playOnAwake = false;

        CMM.current.playSoundEffect("Audio/hitButton");

        CMM.current.soundEffect.enabled = true;
        CMM.current.commentary.enabled = true;
        CMM.current.soundEffectBackup1.enabled = true;
        CMM.current.soundEffectBackup2.enabled = true;
        CMM.current.soundEffectBackup3.enabled = true;
        CMM.current.soundEffectBackup4.enabled = true;
        CMM.current.soundEffectBackup5.enabled = true;
		CMM.current.soundEffectBackup6.enabled = true;
		CMM.current.soundEffectBackup7.enabled = true;
		CMM.current.soundEffectBackup8.enabled = true;
		CMM.current.soundEffectBackup9.enabled = true;
		CMM.current.soundEffectBackup10.enabled = true;
        CMM.current.soundEffectBaby.enabled = true;

        // Only the main, commentary, backups 1 to 5 and baby flags are saved; backups 6 to 10 are
        // switched live with no flag of their own.
        sysDiskData.flagOfsoundEffect = (int)State.False;
        sysDiskData.flagOfcommentary = (int)State.False;
        sysDiskData.flagOfsoundEffectBackup1 = (int)State.False;
        sysDiskData.flagOfsoundEffectBackup2 = (int)State.False;
        sysDiskData.flagOfsoundEffectBackup3 = (int)State.False;
        sysDiskData.flagOfsoundEffectBackup4 = (int)State.False;
        sysDiskData.flagOfsoundEffectBackup5 = (int)State.False;
        sysDiskData.flagOfsoundEffectBaby = (int)State.False;

        sysDiskData.saveResponse(soleStr);

        effectTegOpen.SetActive(true);
        effectTegClose.SetActive(false);
    }

    protected void effectCloseClick()
    {
        CMM.current.soundEffect.enabled = false;
        CMM.current.commentary.enabled = false;
        CMM.current.soundEffectBackup1.enabled = false;
        CMM.current.soundEffectBackup2.enabled = false;
        CMM.current.soundEffectBackup3.enabled = false;
        CMM.current.soundEffectBackup4.enabled = false;
        CMM.current.soundEffectBackup5.enabled = false;
		CMM.current.soundEffectBackup6.enabled = false;
		CMM.current.soundEffectBackup7.enabled = false;
		CMM.current.soundEffectBackup8.enabled = false;
		CMM.current.soundEffectBackup9.enabled = false;
		CMM.current.soundEffectBackup10.enabled = false;
        CMM.current.soundEffectBaby.enabled = false;

        // State.True marks effects off; Start reads back only flagOfsoundEffect to restore every
        // effect source.
        sysDiskData.flagOfsoundEffect = (int)State.True;
        sysDiskData.flagOfcommentary = (int)State.True;
        sysDiskData.flagOfsoundEffectBackup1 = (int)State.True;
        sysDiskData.flagOfsoundEffectBackup2 = (int)State.True;
        sysDiskData.flagOfsoundEffectBackup3 = (int)State.True;
        sysDiskData.flagOfsoundEffectBackup4 = (int)State.True;
        sysDiskData.flagOfsoundEffectBackup5 = (int)State.True;
        sysDiskData.flagOfsoundEffectBaby = (int)State.True;

        sysDiskData.saveResponse(soleStr);

        effectTegOpen.SetActive(false);
        effectTegClose.SetActive(true);
    }

    private void click()
    {
        // Closes this panel and then opens ClubInfoBoard.
        UIExtend.CCClose(transform, true);

        CMM.current.ui.show<ClubInfoBoard>();
    }
}
