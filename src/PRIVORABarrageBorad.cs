/*
 * Runs a horizontal chat "barrage" strip and a send box with a 30-second cooldown. Sent text is
 * checked locally and posted through SendCupMatchChatInfo. Incoming entries come from the shared
 * PlayerClub lists: barrage or currencyBarrage, chosen by type_ and the matching new-message flag.
 * Update takes the newest entry and spawns a text object that tweens left across one of five rows,
 * cycling through the rows. It destroys the oldest text once it passes x -999. The cooldown
 * survives disable/enable through PlayerClub.barrageTime and barrageSeconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PRIVORABarrageBorad : MonoBehaviour
{
	[SerializeField]
	protected GameObject sendObject;

	[SerializeField]
	protected Button close;

	[SerializeField]
	protected Sprite[] closeSpr;

	[SerializeField]
	protected UnityEngine.UI.Button Send;

	[SerializeField]
	protected UnityEngine.UI.InputField text;

	[SerializeField]
	protected UnityEngine.UI.Text UpdateTime;

	[SerializeField]
	protected GameObject textsdanmu;

	[SerializeField]
	protected GameObject Danmu_parents;

	private GameObject texts;

	private Queue<GameObject> texts_queue = new Queue<GameObject>();

	private float production_timer = 1f;

	private int Row_index = 0;

	/// <summary>
	/// Five row heights. Update compares each live text's localPosition.y exactly against these
	/// values to pick the next row, which works because texts only move along X.
	/// </summary>
	private int[] numb = new int[5] { 120, 160, 200, 240, 280 };

	private int nextRow = 0;

	private Vector3 textpositon;

	private Quaternion textrotation;

	private PRIVORABrrrageInfo content;

	private bool closeInfo;

	private int index = 0;

	private PRIVORABarrageType type_;

	protected DateTime timp;

	protected int Seconds = 0;

	private IEnumerator _countDownTime;

	private int lenght;

	private void OnEnable()
	{
		starttime();
	}

	private void Start()
	{
		close.onClick.AddListener(OnClose);
		Send.onClick.AddListener(OnSend);
		Row_index = numb[0];
		// Used only as the Instantiate position; createDanMuEntity overwrites the local position
		// right after parenting.
		textpositon = new Vector3(96f, Row_index, 0f);
		textrotation.eulerAngles = new Vector3(0f, 0f, 0f);
		production_timer = 1f;
		closeInfo = true;
		index = 0;
	}

	private void starttime()
	{
		timp = DateTime.Now;
		TimeSpan timeSpan = timp - DFCGM.current.PRIVORAPlayerClub.barrageTime;
		// Example: the panel was closed with 30 s left and reopened 12 s later, so elapsed is 12
		// and Seconds becomes 18.
		int elapsedSeconds = timeSpan.Hours * 3600 + timeSpan.Minutes * 60 + timeSpan.Seconds;
		if (elapsedSeconds <= DFCGM.current.PRIVORAPlayerClub.barrageSeconds)
		{
			Seconds = DFCGM.current.PRIVORAPlayerClub.barrageSeconds - elapsedSeconds;
			Send.enabled=false;
			UpdateTime.text = Seconds + "s";
			Send.image.color = new Color(0.58f, 0.58f, 0.58f);
		}
		else
		{
			Seconds = 0;
		}
		CountDown();
	}

	private void CountDown()
	{
		if (_countDownTime != null)
		{
			StopCoroutine(_countDownTime);
		}
		_countDownTime = CountDownTimes();
		StartCoroutine(_countDownTime);
	}

	private IEnumerator CountDownTimes()
	{
		// Seconds is decremented before each one-second wait, so the label falls 18, 17 … 0.
		// Values outside 1..30 skip the loop and unlock the button at once.
		while (Seconds > 0 && Seconds <= 30)
		{
			Seconds--;
			yield return new WaitForSeconds(1f);
			UpdateTime.text = Seconds + "s";
		}
		if (Seconds > 30 || Seconds <= 0)
		{
			Send.image.color = new Color(1f, 1f, 1f);
			UpdateTime.text = "发送";
            Send.enabled=true;
			Seconds = 0;
		}
		yield break;
	}

	private void OnDisable()
	{
		// Saves the remaining cooldown and a timestamp so starttime can resume the countdown on
		// the next enable.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
		{
			DFCGM.current.PRIVORAPlayerClub.barrageTime = DateTime.Now;
			DFCGM.current.PRIVORAPlayerClub.barrageSeconds = Seconds;
		}
	}

	private void OnSend()
	{
		StartCoroutine(SendTxt());
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	private IEnumerator SendTxt()
	{
		if (text.text == "")
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未输入内容！"), 1.5f);
			yield break;
		}
		// Each CJK ideograph in U+4E00–U+9FA5 becomes two characters, so the 30 limit allows 15
		// Chinese characters or 30 others. For example, 10 Chinese plus 5 Latin gives 25 and
		// passes.
		Regex regex = new Regex("[一-龥]");
		string input = text.text;
		input = regex.Replace(input, "**");
		if (input.Length > 30)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入内容最大为15个字，请重新输入！"), 1.5f);
			text.text = "";
			yield break;
		}
		if (text.text.Contains(" "))
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入内容不能包含空格"), 1.5f);
			text.text = "";
			yield break;
		}
		bool isAllowed = true;
		// Any forbidden-word entry found as a substring of the raw input rejects the message.
		ForbidClubName[] forbiddenWords = CCEntityFactory.createBySource<ForbidClubName>();
		for (int j = 0; j < forbiddenWords.Length; j++)
		{
			if (text.text.Contains(forbiddenWords[j].character))
			{
				isAllowed = false;
				break;
			}
		}
		if (isAllowed)
		{
			// The cooldown starts before the server call and holds whatever the result. The text
			// is cleared only after being copied into chatInfo.
			timp = DateTime.Now;
			Seconds = 30;
			Send.enabled=false;
			UpdateTime.text = "30s";
			Send.image.color = new Color(0.58f, 0.58f, 0.58f);
			CountDown();
			SendCupMatchChatInfo sendCupChatinfo = new SendCupMatchChatInfo();
			sendCupChatinfo.matchId = DFCGM.current.PRIVORAPlayerClub.matchId;
			sendCupChatinfo.chatInfo = text.text;
			text.text = "";
			yield return StartCoroutine(sendCupChatinfo.sync());
			if (!sendCupChatinfo.hasServerError)
			{
				sendCupChatinfo.syncToMemory();
				yield return new WaitForSeconds(1f);
			}
		}
		else
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入内容包含不文明字符或不能识别符号"), 1.5f);
			text.text = "";
		}
	}

	private void OnClose()
	{
		// Toggling off also hides Danmu_parents and makes Update return early, so no new texts
		// spawn while hidden.
		if (closeInfo)
		{
			closeInfo = false;
			close.image.sprite = closeSpr[1];
		}
		else
		{
			closeInfo = true;
			close.image.sprite = closeSpr[0];
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		Danmu_parents.SetActive(closeInfo);
	}

	private void Update()
	{
		if (!closeInfo)
		{
			return;
		}
		// The timer keeps running down while no message waits, so a new message arriving later
		// spawns on the first frame it is seen.
		production_timer -= Time.deltaTime;
		lenght = 0;
		if (DFCGM.current.PRIVORAPlayerClub.newInfo && type_ == PRIVORABarrageType.Chat)
		{
			lenght = DFCGM.current.PRIVORAPlayerClub.barrage.Count;
		}
		else if (DFCGM.current.PRIVORAPlayerClub.newCurrencyInfo && type_ == PRIVORABarrageType.Currency)
		{
			lenght = DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Count;
		}
		if (production_timer <= 0f && lenght > 0)
		{
			int index;
			if (DFCGM.current.PRIVORAPlayerClub.newInfo && type_ == PRIVORABarrageType.Chat)
			{
				// Only the last entry of the list is shown.
				index = DFCGM.current.PRIVORAPlayerClub.barrage.Count - 1;
				content = DFCGM.current.PRIVORAPlayerClub.barrage[index];
			}
			else if (DFCGM.current.PRIVORAPlayerClub.newCurrencyInfo && type_ == PRIVORABarrageType.Currency)
			{
				index = DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Count - 1;
				content = DFCGM.current.PRIVORAPlayerClub.currencyBarrage[index];
			}
			else
			{
				index = this.index;
			}
			createDanMuEntity();
			if (DFCGM.current.PRIVORAPlayerClub.newCurrencyInfo && type_ == PRIVORABarrageType.Currency)
			{
				// Currency entries are removed once shown; chat entries stay in barrage.
				DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Remove(DFCGM.current.PRIVORAPlayerClub.currencyBarrage[index]);
			}
			int messageCount;
			// newInfo is cleared if set, otherwise newCurrencyInfo. Under 5 remaining entries the
			// next spawn waits 3 s; with 5 or more it waits a random 0.2–0.5 s.
			if (DFCGM.current.PRIVORAPlayerClub.newInfo)
			{
				messageCount = DFCGM.current.PRIVORAPlayerClub.barrage.Count;
				DFCGM.current.PRIVORAPlayerClub.newInfo = false;
			}
			else
			{
				messageCount = DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Count;
				DFCGM.current.PRIVORAPlayerClub.newCurrencyInfo = false;
			}
			if (messageCount < 5)
			{
				production_timer = 3f;
			}
			else
			{
				production_timer = UnityEngine.Random.Range(0.2f, 0.5f);
			}
		}
		// The queue is walked oldest to newest, so the newest text's row decides. For example,
		// newest at y 160 gives nextRow 3, so Row_index becomes 200; a text at 280 wraps back to
		// 120.
		foreach (GameObject item in texts_queue.ToArray())
		{
			float y = item.transform.localPosition.y;
			if (y == numb[0])
			{
				nextRow = 2;
				continue;
			}
			if (y == numb[1])
			{
				nextRow = 3;
				continue;
			}
			if (y == numb[2])
			{
				nextRow = 4;
				continue;
			}
			if (y == numb[3])
			{
				nextRow = 5;
				continue;
			}
			if (y == numb[4])
			{
				nextRow = 1;
				continue;
			}
		}
		switch (nextRow)
		{
		case 1:
			Row_index = numb[0];
			break;
		case 2:
			Row_index = numb[1];
			break;
		case 3:
			Row_index = numb[2];
			break;
		case 4:
			Row_index = numb[3];
			break;
		case 5:
			Row_index = numb[4];
			break;
		}
		if (texts_queue.Count <= 0)
		{
			return;
		}
		// Only the front of the queue is checked, so at most one text is destroyed per frame.
		GameObject oldest = texts_queue.Peek();
		if (oldest.transform.localPosition.x < -999f)
		{
			texts_queue.Dequeue();
			UnityEngine.Object.DestroyImmediate(oldest.gameObject);
		}
	}

	public void createDanMuEntity()
	{
		texts = UnityEngine.Object.Instantiate(textsdanmu, textpositon, textrotation);
		if (texts != null)
		{
			texts.transform.SetParent(Danmu_parents.transform);
			texts.transform.localScale = new Vector3(1f, 1f, 1f);
			textrotation.eulerAngles = new Vector3(0f, 0f, 0f);
			texts.transform.localRotation = textrotation;
			// Texts start at x 800 and tween to -1200 over 20–23 s, crossing the -999 cleanup line
			// near the end.
			texts.transform.localPosition = new Vector3(800f, Row_index, 0f);
			texts.transform.GetComponent<UnityEngine.UI.Text>().text = content.chatInfo;
			// Green marks messages from the player's own club and area. Update clears newInfo only
			// after this call, so the flag is still set here.
			if (DFCGM.current.PRIVORAPlayerClub.newInfo && content.clubId == DFCGM.current.PRIVORAPlayerClub.id && content.clubAreaId == CMM.current.user.areaId && DFCGM.current.PRIVORAPlayerClub.newInfo)
			{
				texts.transform.GetComponent<UnityEngine.UI.Text>().color = Color.green;
			}
			float duration = UnityEngine.Random.Range(20f, 23f);
			texts.transform.DOLocalMoveX(-1200f, duration);
			// index wraps to 0 once it reaches the current count of the active list.
			index++;
			int messageCount = ((DFCGM.current.PRIVORAPlayerClub.newInfo && type_ == PRIVORABarrageType.Chat) ? DFCGM.current.PRIVORAPlayerClub.barrage.Count : DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Count);
			if (index >= messageCount)
			{
				index = 0;
			}
		}
		texts_queue.Enqueue(texts);
	}

	/// <summary>
	/// Hides the send UI; nothing here shows it again.
	/// </summary>
	public void SetSendActive()
	{
		sendObject.gameObject.SetActive(false);
	}

	/// <summary>
	/// Selects which shared list this board reads; until called, type_ keeps the enum's default
	/// value.
	/// </summary>
	public void SetType(PRIVORABarrageType type)
	{
		type_ = type;
	}

	/// <summary>
	/// Clears both shared PlayerClub lists, so any entries not yet shown are dropped.
	/// </summary>
	private void OnDestroy()
	{
		texts_queue.Clear();
		if (DFCGM.IsAlive && null != DFCGM.current.PRIVORAPlayerClub.currencyBarrage)
		{
			DFCGM.current.PRIVORAPlayerClub.currencyBarrage.Clear();
		}
		if (null != DFCGM.current.PRIVORAPlayerClub.barrage)
		{
			DFCGM.current.PRIVORAPlayerClub.barrage.Clear();
		}
	}
}
