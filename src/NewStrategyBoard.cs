/*
 * Downloads the channel's Strategy.txt, parses it into notices, and shows them as a title list
 * beside one content pane. init stores the notices and builds one NewStrategyTitleItem per notice,
 * then shows notice 0. Each title item receives its index and this board, and Switch(index)
 * redraws the content pane for that index. Start creates newStrategyTitleItems before any
 * download, so init can add to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NewStrategyBoard : CCMaskBehaviour {

	[SerializeField]
    protected Button btnClose_;
	
	[SerializeField]
	protected RectTransform contentTrans_;

	[SerializeField]
	protected RectTransform titleContentTrans_;
	
	private Notice[] notices_;

	private List<NewStrategyTitleItem> newStrategyTitleItems;
	
	IEnumerator Start () {
		newStrategyTitleItems = new List<NewStrategyTitleItem>();
		btnClose_.onClick.AddListener(closeClick);

		string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/Strategy.txt";
	    yield return new WaitForSeconds(0.1f);
		WWW www = new WWW(url + "?t=" + System.DateTime.Now.Ticks);
		yield return www;
		if (www.isDone && www.error == null) {
			Notice[] notices = CCEntityFactory.createBySource<Notice>(url, www.text);
			if (notices.Length > 0) {
				init(notices);
			}
		}
		yield break;
	}
	
	private void closeClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		UIExtend.CCClose(transform, true);
	}

	protected void init(Notice[] notices) {
		notices_ = notices;
		StartCoroutine(reloadTitle(notices));

	}

	public void Switch(int index) {
		StartCoroutine(reloadContent(index));
	}

	protected IEnumerator reloadTitle(Notice[] notices) {
		if (notices == null)
			yield break;
		
		UIExtend.CCRemoveAllChildren(titleContentTrans_);
		
		//先创建标题
		for (int i = 0; i < notices.Length; i++) {
			Notice notice = notices[i];
			NewStrategyTitleItem title = CMM.current.ui.show<NewStrategyTitleItem>(titleContentTrans_);
			newStrategyTitleItems.Add(title);
			title.loadData(notice.title,i,this);
			// Yields a frame after each title, so with 5 notices notice 0 appears only after 5
			// frames.
			yield return null;
		}
		yield return StartCoroutine(reloadContent(0));
	}

	protected IEnumerator reloadContent(int index) {
		
		if (notices_ == null)
			yield break;
		//先处理标签选中显示状态
		controlSelectShow(index);

		UIExtend.CCRemoveAllChildren(contentTrans_);

		//再将相应的公告内容显示出来
		if (index >= 0 && index < notices_.Length) {
			NewStrategyContentItem contentItem = CMM.current.ui.show<NewStrategyContentItem>(contentTrans_);
			string newconten=notices_[index].memo.Replace("\\u3000","\u3000");
			contentItem.loadData(newconten);
			yield return null;
		}
	}
	
	//Loading公告详情时控制公告标题的选中状态
	private void controlSelectShow(int index) {
		int noticeArrLength = newStrategyTitleItems.Count;
		if (index > noticeArrLength)
			return;
		for (int i = 0; i < noticeArrLength; i++) {
			// Every title item gets the same index and decides its own selected state from it.
			newStrategyTitleItems[i].SetSelectState(index);
		}
	}
}
