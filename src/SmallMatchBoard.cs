/*
 * Shows one small match on a board. loadData fills the strength, avatar, name, memo, stars, energy
 * and mopup-item count from SmallMatchData, rebuilds the reward item views in the grid, and marks
 * the match cleared at three stars. Awake wires the play button and two mopup buttons. Play plays
 * a sound and starts the OnPlayGameClick coroutine, while the mopup handlers, ShowStartingLimit
 * and that coroutine are virtual hooks left empty here for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SmallMatchBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text totalAbility_;
	[SerializeField]
	protected Image avatar_;
	[SerializeField]
	protected Text name_;
	[SerializeField]
	protected Text description_;
	[SerializeField]
	protected StarPanel stars_;
	[SerializeField]
	protected Text mopupText_;
	[SerializeField]
	protected Text energy_;
	[SerializeField]
	protected Image cleanOut_;
	[SerializeField]
	protected RectTransform gridObject_;
	[SerializeField]
	protected Button playGame_;

	protected SmallMatchData smallMatchData_;
	protected ActivityMatchBigData activityMatchBigData_;
	[SerializeField]
	protected Button mopupButton10_;
	[SerializeField]
	protected Button mopupButton_;

	void Awake()
	{
		// Listeners are added once per instance, so one board can be reloaded with new data
		// without stacking handlers.
		playGame_.onClick.AddListener (click);
		mopupButton_.onClick.AddListener (mopupGameClick);
		mopupButton10_.onClick.AddListener (mopupGame10TimesClick);
	}

	public void loadData(ActivityMatchBigData activityMatchBigData, SmallMatchData smallMatchData, SmallMatchBoardItemType smallMatchBoardItemType, ClassType classType)
	{
		activityMatchBigData_ = activityMatchBigData;
		// Reset before filling so a reused board does not keep the cleared marker from an earlier
		// three-star match.
		cleanOut_.gameObject.SetActive (false);
		smallMatchData_ = smallMatchData;
		totalAbility_.text = smallMatchData.strength.ToString ();
		avatar_.sprite = CMM.current.ui.createSprite(classType, smallMatchData.badgeId);
		name_.text = smallMatchData.name;
		description_.text = smallMatchData.memo;
		mopupText_.text = GM.current.playerClub.mopupItemCount ().ToString ();
		stars_.setStar (smallMatchData.stars_);
		energy_.text = smallMatchData.consumeEnergy.ToString ();
		// Clearing first keeps repeated loadData calls from piling up item views.
		gridObject_.CCRemoveAllChildren ();
		for (int i = 0; i < smallMatchData.itemGroup.groupItems.Length; i++) {
			ItemGroupItem itemGroupItem = smallMatchData.itemGroup.groupItems [i];
			// Null group entries are skipped; the view type is found from the enum value's name,
			// so each enum name must match a type that resolves to a DisplayItem.
			if (itemGroupItem != null) {
				(CMM.current.ui.show(Type.GetType(smallMatchBoardItemType.ToString()), gridObject_) as DisplayItem).loadData (itemGroupItem);
			}
		}

		if (smallMatchData.stars_ == 3) {
			cleanOut_.gameObject.SetActive (true);
		}

		// Runs last, after all fields and smallMatchData_ are set, so overrides can read them.
		ShowStartingLimit ();
	}

	protected void click()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine(OnPlayGameClick());
	}
	protected virtual IEnumerator OnPlayGameClick()
	{
		yield return new WaitForEndOfFrame ();
	}

	protected virtual void ShowStartingLimit()
	{
	}

	protected virtual void mopupGameClick()
	{
	}

	protected virtual void mopupGame10TimesClick()
	{
	}
}
