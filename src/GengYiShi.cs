/*
 * Builds the room-picker screen, where the player chooses between two dressing rooms, and shows
 * the club's 3D border and badge. Awake passes the stored background music name to the back
 * button, starts the room track and wires the two room buttons. Start loads the club's border
 * prefab, applies the badge, and switches the new-clothes effects on or off from global flags.
 * Clicking the border fetches the club's data from the server and opens a share board. The girl
 * room opens only when the secretary is unlocked; otherwise a tip board is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GengYiShi : CCMaskBehaviour {

	[SerializeField] Button goGrilButton_;
	[SerializeField] Button goBoyButton_;

	[SerializeField] protected Transform clubBorderTrans_;
	[SerializeField] protected GameObject clubBorder_;

	// 球队logo avatar
	[SerializeField] private Image teamLogoBorderDaoYing_;
	[SerializeField] private Image teamLogoIconDaoYing_;

	[SerializeField] private GameObject viewFX;
	[SerializeField] private GameObject viewFX1024;

	[SerializeField] private GameObject viewBoyFX;
	[SerializeField] private GameObject viewBoyFX1024;

	[SerializeField] protected GuideBoard805Close buttonBack_;

	void Awake() {
		// The stored music name is read and handed to the back button before the room track is
		// started on the next line.
		buttonBack_.loadData(CMM.current.oldBackgroundMusicName);
		CMM.current.playBackgroudMusic("Audio/changeRoom");
		goGrilButton_.onClick.AddListener(goGrilClick);
		goBoyButton_.onClick.AddListener(goBoyClick);
	}

	void Start() {
        //judge and swith
        if (!(GM.current.playerClub.needGuide(1901)))
        {
            // The guide dialog for steps 1901 and 1902 appears only when needGuide(1901) returns
            // false.
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 1901, 1902 });
        }

		GameObject borderObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
		clubBorder_ = Instantiate(borderObj) as GameObject;
		// Passing false to SetParent keeps the prefab's local position, rotation and scale
		// relative to the anchor instead of its world placement.
		clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
		clubBorder_.layer = LayerMask.NameToLayer("3D");  //3D
		// GetComponentsInChildren also returns the root, so every object in the border ends up on
		// the "3D" layer.
		Transform[] childTrans = clubBorder_.GetComponentsInChildren<Transform>();
		foreach (Transform child in childTrans)
		{
			child.gameObject.layer = LayerMask.NameToLayer("3D");
		}

		BorderAvter borderScript = clubBorder_.GetComponent<BorderAvter>();
		int clothId = GM.current.playerClub.badgeId;
		// The badge id is passed as the cloth id.
		borderScript.load(clothId, MatchType.None, false, true, false);
		borderScript.loadWorldRank(-99, -99);

        //load logo and border
        teamLogoIconDaoYing_.sprite = CMM.current.ui.createSprite<ClubAvatar>(GM.current.playerClub.badgeId);
        teamLogoBorderDaoYing_.sprite = CMM.current.ui.createSprite<Border>(GM.current.playerClub.borderId);

        // The Button is added at runtime on the anchor, so clicking the border area runs
        // GetInfo_Click.
        Button Btn = clubBorderTrans_.gameObject.AddComponent<Button>();
		Btn.onClick.AddListener(GetInfo_Click);

		bool isSmallScreen = false;

        // The girl-room effect follows hasNewGirlCloths_, and the activeSelf checks call SetActive
        // only when the state must change.
        if (CCGlobalVariable.hasNewGirlCloths_)
		{
			if (isSmallScreen)
			{
				if (!viewFX1024.gameObject.activeSelf)
				{
					viewFX1024.gameObject.SetActive(true);
				}
			}
			else
			{
				if (!viewFX.gameObject.activeSelf)
				{
					viewFX.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if (isSmallScreen)
			{
				if (viewFX1024.gameObject.activeSelf)
				{
					viewFX1024.gameObject.SetActive(false);
				}
			}
			else
			{
				if (viewFX.gameObject.activeSelf)
				{
					viewFX.gameObject.SetActive(false);
				}
			}
		}

		// The boy-room effects follow hasNewBoyCloths_ in the same way.
		if (CCGlobalVariable.hasNewBoyCloths_)
		{
			if (isSmallScreen)
			{
				if (!viewBoyFX1024.gameObject.activeSelf)
				{
					viewBoyFX1024.gameObject.SetActive(true);
				}
			}
			else
			{
				if (!viewBoyFX.gameObject.activeSelf)
				{
					viewBoyFX.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if (isSmallScreen)
			{
				if (viewBoyFX1024.gameObject.activeSelf)
				{
					viewBoyFX1024.gameObject.SetActive(false);
				}
			}
			else
			{
				if (viewBoyFX.gameObject.activeSelf)
				{
					viewBoyFX.gameObject.SetActive(false);
				}
			}
		}

	}

	void GetInfo_Click()
    {
        StartCoroutine(lineupClickValue());
    }

    /// <summary>
    /// Waits for the server sync to finish, and on a server error stops without opening any board.
    /// Otherwise the club's id, name, border and badge come from local data, while the lineup,
    /// cards and attributes come from the response.
    /// </summary>
    IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper infoWrapper = new GetSocietyClubInfoByIdWrapper();
        infoWrapper.societyClubId = GM.current.playerClub.id;
        yield return StartCoroutine(infoWrapper.sync());
        if (infoWrapper.hasServerError)
        {
            yield break;
        }
        infoWrapper.syncToMemory();
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = GM.current.playerClub.id;
        arenaClub.borderId = GM.current.playerClub.borderId;
        arenaClub.clubName = GM.current.playerClub.name;
        arenaClub.badgeId = GM.current.playerClub.badgeId;
        arenaClub.commonAttribute = infoWrapper.commonAttribute;
        arenaClub.tmpTotalCardList = infoWrapper.tmpTotalCardList;
        arenaClub.lineup = infoWrapper.lineup;
        // The captain is read from the fetched lineup.
        arenaClub.captainCardId = infoWrapper.lineup.captainCardId;
        arenaClub.lineupGuest = infoWrapper.lineupGuest;
        arenaClub.lineupGuestCards = infoWrapper.lineupGuestCards;
        arenaClub.lineupCards = infoWrapper.lineupCards;
        // The area id comes from the current user, not from the club.
        arenaClub.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, infoWrapper.lineupCards);
    }

    void goGrilClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// With secretaryOpenState false, the tip board opens instead of the room, and no clothes
		// are saved.
		if (GM.current.playerClub.secretaryOpenState) {
			CMM.current.ui.show<DressingRoomGrilBoard>();
			GM.current.playerClub.saveSecretaryClothsToLocal();
		}else {
			CMM.current.ui.show<GengYinShiGirlTip>();
		}

	}

	/// <summary>
	/// Unlike the girl room, this path saves the secretary clothes before showing the board and
	/// checks no unlock state.
	/// </summary>
	void goBoyClick() {
		GM.current.playerClub.saveSecretaryClothsToLocal();
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<DressingRoomBoard>();
	}
}
