/*
 * Shows the guide step for choosing a club cloth. Every society icon becomes an item in the shared
 * EnhanceScrollView, and each drag shifts the scroll and writes the centred icon's
 * secretaryClothId into the player club. If the club allows it and a worn assistant jersey exists,
 * a girl model is loaded under role3D and redressed on each change. Confirming sends the chosen
 * icon id, marks guide step 20 done, sets the main actor play state and closes the board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAGuideClubClothBoard : PRIVORAMaskBehaviour {

	[SerializeField] private Button confirmButton_;
	[SerializeField] private RectTransform changePanel;
	[SerializeField] protected Transform role3D;
	[SerializeField] private CDragOnCard cDragOnCard;

	private PRIVORAAssistantJerseyFashion assistantJersey;
	private GameObject real3DBallerObj_;
	private PRIVORASocietyIcon societyIcon_;
	private PRIVORASocietyIcon[] societyIcons;
	/// <summary>
	/// Index into societyIcons of the centred icon, re-read from the scroll view after each move.
	/// </summary>
	public int currentIndex_;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		cDragOnCard.DragCallBack = MoveCallback;
		confirmButton_.onClick.AddListener (changeCard);
		societyIcons = PRIVORAEntityFactory.createBySource<PRIVORASocietyIcon> ();
		loadInfo ();

		// Without a model, changeJersey still updates the cloth id but skips redressing, because
		// real3DBallerObj_ stays null.
		if (!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel) {
			return;
		}

		assistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
		if (assistantJersey == null) {
			return;
		}
		// 加载秘书女
		GameObject girlModel = PRIVORAGameManager.loadAsset<GameObject> ("Prefabs/PRIVORADressingGirl/" + assistantJersey.modelName);
		// 秘书女放到秘书女的位置上
		real3DBallerObj_ = Instantiate (girlModel);
		real3DBallerObj_.transform.SetParent (this.role3D.transform, false);

		if (real3DBallerObj_ != null) {
			DFCgirlClothChose girl = real3DBallerObj_.GetComponent<DFCgirlClothChose> ();
			girl.changeCloth (this.assistantJersey, 0);
		}
			
	}

	private void loadInfo () {
		for (int ti = 0; ti < societyIcons.Length; ti++) {
			var item = CMM.current.ui.show<PRIVORAGuideClubClothItem> ("Prefabs/UI/Guide/", changePanel);
			// Items are added in societyIcons order, so a scroll item index also serves as an icon
			// index in changeJersey.
			if (ti == currentIndex_) {
				item.loadData (societyIcons [ti], MoveCallback, true);
			} else {
				item.loadData (societyIcons [ti], MoveCallback);
			}
			var itemBase = item.GetComponent<EnhanceItem> ();
			EnhanceScrollView.GetInstance ().scrollViewItems.Add (itemBase);
		}
		// Init runs only after all items are registered.
		EnhanceScrollView.GetInstance ().Init (this);
		EnhanceScrollView.GetInstance ().SetHorizontalTargetItemIndex (0);
		societyIcon_ = societyIcons [currentIndex_];
		DFCGM.current.PRIVORAPlayerClub.secretaryClothId = societyIcon_.secretaryClothId;

	}

	private void MoveCallback (DragPosition pos) {
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (pos == DragPosition.Left) {
			EnhanceScrollView.GetInstance ().OnBtnLeftClick ();
		} else if (pos == DragPosition.Right) {
			EnhanceScrollView.GetInstance ().OnBtnRightClick ();
		}
		// Runs after the scroll shift so that the new centre item is read.
		changeJersey ();
	}

	public void changeJersey () {
		currentIndex_ = EnhanceScrollView.GetInstance ().getCurrentCenterItem ();

		societyIcon_ = societyIcons [currentIndex_];
		DFCGM.current.PRIVORAPlayerClub.secretaryClothId = societyIcon_.secretaryClothId;

		if (real3DBallerObj_ != null) {
			// Called with no argument, after secretaryClothId has been written to the player club.
			real3DBallerObj_.GetComponent<DFCgirlClothChose> ().changeDressing ();
		}
	}

	private void changeCard () {
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (changeCardClick ());
	}

	private IEnumerator changeCardClick () {
		PRIVORAReviseClubClothIdWrapper societyIconWapper = new PRIVORAReviseClubClothIdWrapper ();
		societyIconWapper.societyIconId = societyIcon_.id;
		yield return StartCoroutine (societyIconWapper.sync ());
		if (societyIconWapper.hasServerError) {
			yield break;
		}
		societyIconWapper.syncToMemory ();

		PRIVORAGuideNotForceWrapper notForceWapper = new PRIVORAGuideNotForceWrapper ();
		notForceWapper.guideIds = "20";
		yield return StartCoroutine (notForceWapper.sync ());
		// A failure here leaves the cloth change already stored in memory, with the board still
		// open.
		if (notForceWapper.hasServerError) {
			yield break;
		}
		notForceWapper.syncToMemory ();

		DFCGM.current.SendGuideTaskId(20);
		yield return new WaitForEndOfFrame ();
		DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.GuidePlayActorNow;

		UIDFCExtend.PRIVORAClose (transform, true);
	}

}
