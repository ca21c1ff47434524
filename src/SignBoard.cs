/*
 * Shows the current month's sign-in calendar, the sign count and a rule text. Start waits for the
 * player club, fills the header and loads every SignClock once. It then starts reload, which
 * rebuilds the grid. The club's data-changed event restarts reload, and OnDestroy detaches that
 * listener.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SignBoard : MonoBehaviour {


	[SerializeField]
	protected Text title_;
	[SerializeField]
	protected Text times_;
	[SerializeField]
	protected Button awardDescriptionButton_;
	[SerializeField]
	protected RectTransform contentTrans_;
	[SerializeField]
	protected Text contentText_;

	private SignClock[] signClocks;

	IEnumerator Start() {

		// Waits frame by frame until the player club exists, because every later step reads it.
		while (GM.current.playerClub == null) {
			yield return new WaitForEndOfFrame ();
		}
		awardDescriptionButton_.onClick.AddListener(click);
		currentMonth = GM.current.playerClub.enterGameTime.Month;
		// The title's own text is localized and used as a format string with the localized month
		// name; months is indexed by month minus one, so January reads index 0.
		title_.text = string.Format(l.localize(title_.text), l.localize(months[currentMonth - 1]));
		times_.text = GM.current.playerClub.signCount.ToString();
		times_.text += "次";
		signClocks = CCEntityFactory.createBySource<SignClock>();

		RuleMemo rule = CCEntityFactory.create<RuleMemo>(2);
		contentText_.text = rule.memo;
		reloadRoutine = StartCoroutine(reload(signClocks));
		GM.current.playerClub.addEventListener (onDataChanged);
	}

	 void OnDestroy() {
		// GM may already be gone during teardown, so it is checked before the listener is
		// detached.
		if (GM.IsAlive && GM.current.playerClub != null) {
			GM.current.playerClub.removeEventListener (onDataChanged);
		}
	}

	private int currentMonth = 1;

	private Coroutine reloadRoutine;

	static readonly string[] months = new string[] {"一月",
		                                "二月",
		                                "三月",
		                                "四月",
		                                "五月",
		                                "六月",
		                                "七月",
		                                "八月",
		                                "九月",
		                                "十月",
		                                "十一月",
		                                "十二月"};

	public void onDataChanged() {
		// A coroutine cannot start on an inactive object, so changes that arrive while the board
		// is hidden are ignored.
		if (!gameObject.activeSelf) {
			return;
		}
		// Any running rebuild is stopped first, so two rebuilds never add children to the grid at
		// the same time.
		if (reloadRoutine != null) {
			StopCoroutine (reloadRoutine);
		}
		reloadRoutine = StartCoroutine (reload (signClocks));
	}

	protected void click() {
		CMM.current.ui.show<SignRule>();
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	protected IEnumerator  reload(SignClock[] signClocks) {
		if (signClocks == null) {
			yield break;
		}
		times_.text = GM.current.playerClub.signCount.ToString ();
		times_.text += "次";

		// Clears the grid, then adds one SignItem for each clock of the current month.
		contentTrans_.CCRemoveAllChildren ();
		bool isNewGroup = true;

		int itemsInGroup = 0;
		RectTransform itemTrans = new RectTransform();
		for (int i = 0, len = signClocks.Length; i < len; ++i) {
			SignClock signClock = signClocks[i];
			// Clock ids encode month and day: id 315 divided by 100 gives month 3, and SignItem
			// takes day 15 from the remainder.
			if (signClock.id / 100 == currentMonth) {
				SignGroupItem signGroupItem;
				if (isNewGroup) {
					signGroupItem = CMM.current.ui.show<SignGroupItem>(contentTrans_);
					itemTrans = signGroupItem.contentTrans();
					isNewGroup = false;
				}
				CMM.current.ui.show<SignItem>(itemTrans).loadData(signClock);
				// A new row starts after five items: the counter reaches 5 on the fifth item,
				// exceeds 4, and resets to 0.
				if (++itemsInGroup > 4) {
					isNewGroup = true;
					itemsInGroup = 0;
				}
				// Creating one item per frame spreads the rebuild over several frames.
				yield return new WaitForEndOfFrame ();
			}
		}
	}
}
