/*
 * Shows the player's friend-challenge match log as a list. On start, and whenever the current-tab
 * button is pressed, a coroutine fetches the log from the server, clears the list container and
 * adds one FriendChallengeInfoItem per entry. The history tab only shows a notice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//---------------------------------------------
// 好友对战记录面板
//---------------------------------------------
public class FriendChallengeInfoBoard : MonoBehaviour 
{
	[SerializeField]
	protected Button currentButton_ = null;
	[SerializeField]
	protected Button historyButton_ = null;
	[SerializeField]
	protected Button currentTextButton_ = null;
	[SerializeField]
	protected Button historyTextButton_ = null;

	[SerializeField]
	protected RectTransform currentContent_ = null;

	/// <summary>
	/// Set while a fetch is running, so repeated clicks cannot start overlapping fetches that both
	/// fill the list. It is cleared at the end and on server error, so a later click can retry.
	/// </summary>
	bool b_getMatchLog = false;

	void Start()
	{
		currentButton_.onClick.AddListener(currentButton_click);
		historyButton_.onClick.AddListener(historyButton_click);
		// Each tab has a button and a text button wired to the same handler, so either face of a
		// tab behaves the same.
		currentTextButton_.onClick.AddListener(currentButton_click);
		historyTextButton_.onClick.AddListener(historyButton_click);

		// 初始显示为当前记录
		historyButton_.gameObject.SetActive(false);
		currentTextButton_.gameObject.SetActive(false);
		currentButton_.gameObject.SetActive(true);
		historyTextButton_.gameObject.SetActive(true);

		StartCoroutine(getMatchLog());
	}

	IEnumerator getMatchLog()
	{
		if (b_getMatchLog) yield break;
		b_getMatchLog = true;
		var getChallengeMatchLogInfo = new FriendChallengeGetMatchLogWrapper();
		yield return StartCoroutine(getChallengeMatchLogInfo.sync());
		if (getChallengeMatchLogInfo.hasServerError)
		{
			b_getMatchLog = false;
			yield break;
		}

		getChallengeMatchLogInfo.syncToMemory();
		// Old rows are removed first, so a refresh does not duplicate entries.
		UIExtend.CCRemoveAllChildren(currentContent_);

		for (int i = 0, len = getChallengeMatchLogInfo.specifiedLogs.Length; i < len; ++i)
		{
			CMM.current.ui.show<FriendChallengeInfoItem>(currentContent_).loadData(getChallengeMatchLogInfo.specifiedLogs[i]);
		}
		b_getMatchLog = false;
	}

	void currentButton_click()
	{
		// 过渡按钮隐藏,文字背景高亮
		historyButton_.gameObject.SetActive(false);
		currentTextButton_.gameObject.SetActive(false);
		currentButton_.gameObject.SetActive(true);
		historyTextButton_.gameObject.SetActive(true);
		StartCoroutine(getMatchLog());
	}

	void historyButton_click()
	{
		// Does not switch tabs or change any button visibility; it only shows a 1.5-second notice.
		CMM.current.ui.showSingletonMessage(l.localize("暂未开放!"), 1.5f);
	}
}
