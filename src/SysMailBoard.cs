/*
 * Runs a two-tab panel holding a mail list and a feedback form, switched by btn_[0] and btn_[1].
 * Start waits for the player club, syncs mail from the server, builds the list and subscribes
 * onDataChanged to the club, so later club changes rebuild the list from getSortedMails. All
 * rebuilds go through reloadMailsIEnumerator_, which is stopped before a new one starts. Feedback
 * input is checked for emptiness and forbidden words before it is sent, after which the board
 * closes. Clearing read mails deletes them on the server and resyncs before the list is rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SysMailBoard : CCMaskBehaviour
{

	[SerializeField] protected RectTransform contentEmailTrans_;
	[SerializeField] protected RectTransform contentOpinionTrans_;
	[SerializeField] private Button clearReadMailBtn_;
	[SerializeField] private Button[] btn_;         //[0]显示所有邮件即邮箱,[1]打开意见反馈
	[SerializeField] private GameObject[] select_;
	[SerializeField] private GameObject[] board_;
	[SerializeField] protected Text inputText_;
	[SerializeField] protected Button confrimBtn_;
	[SerializeField] protected Text noMoreEmailsText_;

	/// <summary>
	/// Holds the one list-rebuild coroutine allowed to run; each reload stops the previous one
	/// first, so two rebuilds never add items into contentEmailTrans_ at the same time.
	/// </summary>
	private IEnumerator reloadMailsIEnumerator_;

	private IEnumerator Start()
	{
		noMoreEmailsText_.gameObject.SetActive(false);
		btn_[0].onClick.AddListener(clickEmail);
		btn_[1].onClick.AddListener(clickOpinion);
		clearReadMailBtn_.onClick.AddListener(clearReadMail);
		for (int i = 0; i < select_.Length; i++) {
			select_ [i].SetActive (false);
		}
		confrimBtn_.onClick.AddListener(confirmButtonClick);
		// Waits frame by frame until the player club exists, because every step below reads or
		// subscribes to GM.current.playerClub.
		while (GM.current.playerClub == null) {
			yield return new WaitForEndOfFrame ();
		}
		// Mail is synced from the server first; on a server error rushMail just ends, and the list
		// is built from whatever is already in memory.
		yield return StartCoroutine (rushMail ());
		if (reloadMailsIEnumerator_ != null) {
			StopCoroutine (reloadMailsIEnumerator_);
		}
		reloadMailsIEnumerator_ = reloadEmail (GM.current.playerClub.getCacheSortMails());
		StartCoroutine(reloadMailsIEnumerator_);
		// clickEmail calls onDataChanged, which stops the reload just started and restarts it with
		// getSortedMails in the same frame.
		clickEmail ();
		GM.current.playerClub.addEventListener (onDataChanged);
		yield return new WaitForEndOfFrame ();
	}

	private IEnumerator rushMail()
	{
		MailWrapper wrapper = new MailWrapper ();
		yield return StartCoroutine (wrapper.sync());

		if (wrapper.hasServerError)
			yield break;

		wrapper.syncToMemory ();
	}

	void OnDestroy()
	{
		// Unsubscribes only while GM still exists and has a club, so the listener added in Start
		// is dropped without touching a torn-down GM.
		if (GM.IsAlive && GM.current.playerClub != null)
			GM.current.playerClub.removeEventListener(onDataChanged);
	}

	private void onDataChanged()
	{
		if (reloadMailsIEnumerator_ != null) {
			StopCoroutine (reloadMailsIEnumerator_);
		}
		reloadMailsIEnumerator_ = reloadEmail (GM.current.playerClub.getSortedMails());
		StartCoroutine(reloadMailsIEnumerator_);
	}

	protected IEnumerator reloadEmail(Mail[] mails)
	{
		// A null array leaves the current list untouched; an empty one clears it and shows the
		// no-more-mails text.
		if (mails == null)
			yield break;

		noMoreEmailsText_.gameObject.SetActive (false);
		if (mails.Length == 0) {
			noMoreEmailsText_.gameObject.SetActive (true);
		}

		UIExtend.CCRemoveAllChildren(contentEmailTrans_);

		GetFriendsWrapper wrapper = null;

		// Adds one item per mail and waits a frame after each, so a long list fills in over
		// several frames.
		for (int i = 0; i < mails.Length; i++) {
			Mail mail = mails [i];
			// Type 1 mails appear only if sendName equals some friend's clubName. The friend list
			// is fetched once, on the first such mail, and a server error there stops the rebuild
			// while keeping the items already added.
			if (mail.type == 1) {
				//筛选好友,好友才显示
				if (wrapper == null) {
					wrapper = new GetFriendsWrapper ();
					yield return StartCoroutine (wrapper.sync ());
					if (wrapper.hasServerError)
						yield break;
					wrapper.syncToMemory ();
				}
				for (int j = 0; j < wrapper.friends.Length; j++) {
					if (mail.sendName == wrapper.friends [j].clubName) {
						CMM.current.ui.show<SysMailItem>(contentEmailTrans_).loadData(mail);
					}
				}
			} else {
				CMM.current.ui.show<SysMailItem>(contentEmailTrans_).loadData(mail);
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	private void confirmButtonClick()
	{
		// Rejects whitespace-only input; otherwise any forbidden word found as a substring of the
		// trimmed text blocks submission. The untrimmed text is what OnConformButtonClick sends.
		if (inputText_.text.Trim() == "") {
			CMM.current.ui.showSingletonMessage (l.localize ("输入的内容为空！"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
		} else {
			bool canSubmit = true;
			ForbidWord[] forbidWords = CCEntityFactory.createBySource<ForbidWord>();
			for (int i = 0, iMax = forbidWords.Length; i < iMax; i++) {
				if (inputText_.text.Trim ().Contains (forbidWords [i].character)) {
					canSubmit = false;
				}
			}
			if (canSubmit) {
				StartCoroutine (OnConformButtonClick ());
			} else {
				CMM.current.ui.showSingletonMessage (string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
				CMM.current.playSoundEffect ("Audio/waringEffect");
			}
		}
	}
		
	private void clearReadMail()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (IEClearReadMail ());
	}

	/// <summary>
	/// Deletes read mails on the server, resyncs mail into memory and switches to the mail tab,
	/// whose onDataChanged rebuilds the list; a server error on delete ends it with no message.
	/// </summary>
	private IEnumerator IEClearReadMail()
	{
		 var warpper = new DeleteReadedMailsByClubIdWrapper ();
		 yield return StartCoroutine (warpper.sync ());
		 if (warpper.hasServerError)
			 yield break;

		 warpper.syncToMemory ();

		yield return StartCoroutine (rushMail ());

		clickEmail ();
		CMM.current.ui.showSingletonMessage (l.localize ("已读邮件已清空！"), 1.5f);

	}

	private IEnumerator OnConformButtonClick()
	{
		var warpper = new OpinionWrapper();
		warpper.opinionContent = inputText_.text;
		yield return StartCoroutine (warpper.sync ());
		if (warpper.hasServerError)
			yield break;

		warpper.syncToMemory ();
		// After a successful submit the thanks board opens and this board closes.
		CMM.current.ui.show<OpinionThanksBoard> ();
		UIExtend.CCClose(this.transform, true);
	}

	private void clickEmail()
	{
		SelectImage (0);
		contentEmailTrans_.gameObject.SetActive(true);
		contentOpinionTrans_.gameObject.SetActive(false);
		confrimBtn_.gameObject.SetActive (false);
		onDataChanged ();
	}

	private void clickOpinion()
	{
		SelectImage (1);
		noMoreEmailsText_.gameObject.SetActive (false);
		contentEmailTrans_.gameObject.SetActive(false);
		contentOpinionTrans_.gameObject.SetActive(true);
		confrimBtn_.gameObject.SetActive (true);
	}

	/// <summary>
	/// Turns on only the highlight at index and turns off all others.
	/// </summary>
	private void SelectImage(int index)
	{
		if (index > select_.Length) {
			return;
		}

		for (int i = 0; i < select_.Length; i++) {
			select_[i].SetActive (index == i ? true : false);
		}
	}

	private void SelectBoard(int index)
	{
		if (index > board_.Length) {
			return;
		}

		switch (index) {
		case 0:
			contentEmailTrans_.gameObject.SetActive(true);
			contentOpinionTrans_.gameObject.SetActive(false);
			confrimBtn_.gameObject.SetActive (false);
			break;
		case 1:
			noMoreEmailsText_.gameObject.SetActive (false);
			contentEmailTrans_.gameObject.SetActive(false);
			contentOpinionTrans_.gameObject.SetActive(true);
			confrimBtn_.gameObject.SetActive (true);
			break;
		}
	}
}
