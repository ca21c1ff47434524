/*
 * Lineup-screen hotspot tip that loads once, at Start or OnInit, instead of on each enable. Its
 * OnEnable and ShowHotspot overrides hold only the patch check, so the base class never reloads
 * from those calls. Its LoadData runs at once, with no end-of-frame wait, no timer and no text
 * sprite, and it takes icons from the lineup icon table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix.Core;
public class PRIVORALineUpHotspotTip : PRIVORAHotspotTip
{
    protected void Start()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8638))
		{
		    IFix.WrappersManagerImpl.GetPatch(8638).__Gen_Wrap_2(this);
		    return;
		}

        LoadData();
    }


    /// <summary>
    /// Replaces the base OnEnable, so enabling the object does not call LoadData.
    /// </summary>
    protected override void OnEnable()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8639))
		{
		    IFix.WrappersManagerImpl.GetPatch(8639).__Gen_Wrap_2(this);
		    return;
		}




     }

    /// <summary>
    /// Empty body, so outside callers of ShowHotspot trigger no reload here.
    /// </summary>
    public override void ShowHotspot()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8640))
		{
		    IFix.WrappersManagerImpl.GetPatch(8640).__Gen_Wrap_2(this);
		    return;
		}

     
    }

    /// <summary>
    /// Reruns the same load as Start; OnRelease below does nothing.
    /// </summary>
    public void OnInit()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8641))
		{
		    IFix.WrappersManagerImpl.GetPatch(8641).__Gen_Wrap_2(this);
		    return;
		}

        Start();
    }

    public void OnRelease()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8642))
		{
		    IFix.WrappersManagerImpl.GetPatch(8642).__Gen_Wrap_2(this);
		    return;
		}


    }

    protected override void LoadData()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8643))
		{
		    IFix.WrappersManagerImpl.GetPatch(8643).__Gen_Wrap_2(this);
		    return;
		}


         // When isShowLineup_ is false nothing changes, so the button and background keep their
         // current state.
         if (isShowLineup_)
            {
                btn_.gameObject.SetActive(false);
                bg.gameObject.SetActive(false);
                doubleImg.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.doubleSettlement > 1);
                // Same flag priority as the base lineup path; if no flag matches, macthHotsType_
                // keeps its last value and that icon is shown.
                if (DFCGM.current.PRIVORAPlayerClub.getIsMatchHotspot())
                {

                    if (DFCGM.current.PRIVORAPlayerClub.noLimitedFire == 1)
                    {
                        macthHotsType_ = PRIVORAMacthHotsType.QualifyingUnlimitedFire;
                    }
                    else if (DFCGM.current.PRIVORAPlayerClub.speedRace > 0)
                    {
                        macthHotsType_ = PRIVORAMacthHotsType.QualifyingSpeedRace;
                    }
                    else if (DFCGM.current.PRIVORAPlayerClub.richMatch == 1)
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
                    else if (DFCGM.current.PRIVORAPlayerClub.getClubBattle)
                    {
                        macthHotsType_ = PRIVORAMacthHotsType.SnatchPoints;
                    }

                    btn_.image.sprite = CMM.current.ui.createSprite<PRIVORALineUpHotspotIcon>((int)macthHotsType_);
                    bg.gameObject.SetActive(true);
                    btn_.gameObject.SetActive(true);

                }


            }


    }
}
