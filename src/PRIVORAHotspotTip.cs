/*
 * Shows an icon for the current match event and, when it is tapped, shows that event's rules text.
 * OnEnable or ShowHotspot calls LoadData, which restarts a coroutine that picks macthHotsType_ at
 * end of frame. In lineup mode the type comes from the player club's event flags; otherwise it
 * comes from the first match entry of matchType_, falling back to the Exchange entry, and is used
 * only when that entry is in state 1. In that second mode a separate timer coroutine hides the
 * icon when the entry's time runs out. Click reads macthHotsType_ to choose which rule memo to
 * show, so it depends on a load having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix.Core;


public class PRIVORAHotspotTip : MonoBehaviour, IDFCHotsPot
{
    [SerializeField]
    protected Image bg;
    [SerializeField]
    protected Button btn_;
    [SerializeField]
    protected Image text_;
    /// <summary>
    /// When set, the non-lineup path waits one second after choosing the sprite before showing the
    /// icon.
    /// </summary>
    [SerializeField]
    protected bool isWait_;
    /// <summary>
    /// Also shows a text sprite, taken from the English table when the system language is English
    /// and from the default table otherwise.
    /// </summary>
    [SerializeField]
    protected bool isShowText_;
    /// <summary>
    /// Chooses the lineup path, which reads event flags from the player club instead of match
    /// entries.
    /// </summary>
    [SerializeField]
    protected bool isShowLineup_;
    /// <summary>
    /// Match type whose first entry is looked up in the non-lineup path.
    /// </summary>
    [SerializeField]
    protected PRIVORAMacthType matchType_;
    [SerializeField]
    protected Image doubleImg;


    
    /// <summary>
    /// Written by the load paths and read by Click; the lineup path leaves it unchanged when no
    /// event flag matches.
    /// </summary>
    protected PRIVORAMacthHotsType macthHotsType_;
    protected void Awake()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8619))
		{
		    IFix.WrappersManagerImpl.GetPatch(8619).__Gen_Wrap_2(this);
		    return;
		}

        btn_.onClick.AddListener(Click);
    }

    /// <summary>
    /// Handles are kept so that a new load or a new countdown can stop the previous one.
    /// </summary>
    protected UnityEngine.Coroutine showCoroutine_;
    protected UnityEngine.Coroutine timeCoroutine_;
    protected virtual void OnEnable()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8621))
		{
		    IFix.WrappersManagerImpl.GetPatch(8621).__Gen_Wrap_2(this);
		    return;
		}

        LoadData();
    }

    public virtual void ShowHotspot()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8637))
		{
		    IFix.WrappersManagerImpl.GetPatch(8637).__Gen_Wrap_2(this);
		    return;
		}

       LoadData();
    }


    protected void Click()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8620))
		{
		    IFix.WrappersManagerImpl.GetPatch(8620).__Gen_Wrap_2(this);
		    return;
		}

        string txt = "";
        PRIVORARuleMemo manager = null;
        CMM.current.playSoundEffect("Audio/hitButton");
        // Each event uses a pair of memo ids, the first for plain rules and the second when
        // getDoubleActive is true; for example, SpeedRace with double active shows memo 1105.
        // QualifyingDouble always uses 1101, and unlisted types only play the click sound.
        switch (macthHotsType_)
        {
      
            case PRIVORAMacthHotsType.QualifyingDouble:

                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1101);
                txt =  manager.memo;

                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/",txt, "");
                break;
    
            case PRIVORAMacthHotsType.QualifyingUnlimitedFire:

                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1102);

                if (DFCGM.current.PRIVORAPlayerClub.getDoubleActive())
                {
                    manager  = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1103);
                }

                txt = manager.memo;
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", txt, "");

                break;
            case PRIVORAMacthHotsType.QualifyingSpeedRace:
                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1104);
                if (DFCGM.current.PRIVORAPlayerClub.getDoubleActive())
                {
                    manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1105);
                }
                txt = manager.memo;
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", txt, "");
                break;
            case PRIVORAMacthHotsType.QualifyingRichMatch:
                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1106);
                if (DFCGM.current.PRIVORAPlayerClub.getDoubleActive())
                {
                    manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1107);
                }
                txt = manager.memo;
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", txt, "");
                break;
            case PRIVORAMacthHotsType.SocietyWar:
                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1108);
                if (DFCGM.current.PRIVORAPlayerClub.getDoubleActive())
                {
                    manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1109);
                }
                txt = manager.memo;
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", txt, "");
                break;
            case PRIVORAMacthHotsType.SnatchPoints:
                manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1110);
                if (DFCGM.current.PRIVORAPlayerClub.getDoubleActive())
                {
                    manager = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1111);
                }
                txt = manager.memo;
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", txt, "");
                break;
        }
    }

    protected virtual void LoadData()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8622))
		{
		    IFix.WrappersManagerImpl.GetPatch(8622).__Gen_Wrap_2(this);
		    return;
		}

        // Stopping the previous load first keeps two loads from setting the same images in turn.
        if (showCoroutine_ != null)
        {
            StopCoroutine(showCoroutine_);
        }

        showCoroutine_ = StartCoroutine(IELoadData());
    }
    System.Collections.IEnumerator IELoadData() {
		if (IFix.WrappersManagerImpl.IsPatched(8623))
		{
			return (System.Collections.IEnumerator)IFix.WrappersManagerImpl.GetPatch(8623).__Gen_Wrap_11(this);
		}

        return LoadDataRoutine();
    }

    System.Collections.IEnumerator LoadDataRoutine() {
        // Everything below runs only after the end of the current frame.
        yield return new WaitForEndOfFrame();


        // Hides the icon first and shows it again only when getIsMatchHotspot is true. The flags
        // are checked in priority order: with noLimitedFire 1 and doubleSettlement 2, the type is
        // QualifyingUnlimitedFire, while doubleImg still shows because doubleSettlement is above
        // 1.
        if (isShowLineup_)
        {
            btn_.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
            doubleImg.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.doubleSettlement>1);
            if (DFCGM.current.PRIVORAPlayerClub.getIsMatchHotspot())
            {
               
                if (DFCGM.current.PRIVORAPlayerClub.noLimitedFire == 1)
                {
                      macthHotsType_ = PRIVORAMacthHotsType.QualifyingUnlimitedFire;
                }
                else if(DFCGM.current.PRIVORAPlayerClub.speedRace > 0)
                {
                    macthHotsType_ = PRIVORAMacthHotsType.QualifyingSpeedRace;
                }
                else if(DFCGM.current.PRIVORAPlayerClub.richMatch == 1)
                {
                    macthHotsType_ = PRIVORAMacthHotsType.QualifyingRichMatch;
                }
                else if (DFCGM.current.PRIVORAPlayerClub.doubleSettlement > 1)
                {
                    macthHotsType_ = PRIVORAMacthHotsType.QualifyingDouble;
                }
                else if (DFCGM.current.PRIVORAPlayerClub.societyBattle == 1)
                {
                    macthHotsType_ = PRIVORAMacthHotsType.SocietyWar;
                }
                else if(DFCGM.current.PRIVORAPlayerClub.getClubBattle)
                {
                    macthHotsType_ = PRIVORAMacthHotsType.SnatchPoints;
                }

                // Sprites come from tables indexed by the hotspot type's int value.
                btn_.image.sprite = CMM.current.ui.createSprite<PRIVORAHotspotIcon>((int)macthHotsType_);
                bg.gameObject.SetActive(true);
                btn_.gameObject.SetActive(true);

                if (isShowText_)
                {
                    text_.gameObject.SetActive(true);
                    if (CMM.current.useSystemLanguage == SystemLanguage.English)
                    {
                        text_.sprite = CMM.current.ui.createSprite<PRIVORAHotspotTextEn>((int)macthHotsType_);
                    }
                    else
                    {
                        text_.sprite = CMM.current.ui.createSprite<PRIVORAHotspotText>((int)macthHotsType_);
                    }
                }
                else
                {
                    text_.gameObject.SetActive(false);
                }
            }
            // Lineup mode never starts the timer coroutine.
            yield break;
        }


        doubleImg.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.getDoubleActive());
        PRIVORAMatchItemInfo matchItemInfo = DFCGM.current.PRIVORAPlayerClub.GetFirstMatchItemInfo((int)matchType_);
        if (matchItemInfo == null)
        {
            matchItemInfo = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo((int)PRIVORAMacthType.Exchange);
        }

        // Any state other than 1, or no entry at all, hides the icon and background.
        if(matchItemInfo !=null &&matchItemInfo.state == 1)
        {
            // The entry's type field is reused as the hotspot type for both the icon and the rules
            // memo.
            macthHotsType_ = (PRIVORAMacthHotsType)matchItemInfo.type;
            btn_.image.sprite =  CMM.current.ui.createSprite<PRIVORAHotspotIcon>((int)macthHotsType_);
            if (isWait_)
                yield return new WaitForSeconds(1);

            bg.gameObject.SetActive(true);
            btn_.gameObject.SetActive(true);

            if (isShowText_)
            {
                text_.gameObject.SetActive(true);
                if (CMM.current.useSystemLanguage == SystemLanguage.English)
                {
                    text_.sprite = CMM.current.ui.createSprite<PRIVORAHotspotTextEn>((int)macthHotsType_);
                }
                else
                {
                    text_.sprite = CMM.current.ui.createSprite<PRIVORAHotspotText>((int)macthHotsType_);
                }
            }
            else
            {
                text_.gameObject.SetActive(false);
            }


            // Replaces any earlier countdown, so only the latest entry's timer can hide the icon.
            if (timeCoroutine_ != null)
                StopCoroutine(timeCoroutine_);
            timeCoroutine_ = StartCoroutine(TimeCountDown(matchItemInfo));

          
        }
        else
        {
            bg.gameObject.SetActive(false);
            btn_.gameObject.SetActive(false);
        }
    }


    IEnumerator TimeCountDown(PRIVORAMatchItemInfo matchItemInfo)
    {
		if (IFix.WrappersManagerImpl.IsPatched(8627))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(8627).__Gen_Wrap_95(this,matchItemInfo);
		}

        return TimeCountDownRoutine(matchItemInfo);
    }

    IEnumerator TimeCountDownRoutine(PRIVORAMatchItemInfo matchItemInfo)
    {
        // Counts down in one-second waits; for example, 2.5 s gives three waits (2.5, 1.5, 0.5)
        // before the icon hides, and a time already past hides it at once.
        var leftTime = (matchItemInfo.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;

        while (leftTime > 0)
        {
            yield return new WaitForSeconds(1);
            leftTime --;
        }
    
        bg.gameObject.SetActive(false);
        btn_.gameObject.SetActive(false);
    }
}
