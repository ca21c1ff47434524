/*
 * Runs a scrolling barrage panel: players type a message that is checked and sent to the server,
 * and entries from the shared club lists move across the screen in five fixed rows. The send
 * button has a 30-second cooldown. The cooldown is saved to playerClub when the panel is disabled
 * and restored when it is enabled again, so closing and reopening the panel does not reset it.
 * Update spawns entries from either the normal or the currency list, depending on the value given
 * to SetType. The close button switches spawning and display on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BarrageBorad : MonoBehaviour
{
    [SerializeField]
    protected GameObject sendObject;
    [SerializeField]
    protected Button close;
    [SerializeField]
    protected Button Send;
    [SerializeField]
    protected InputField text;
    [SerializeField]
    protected Text UpdateTime;
    [SerializeField]
    protected GameObject textsdanmu;
    [SerializeField]
    protected GameObject Danmu_parents;
    
    /// <summary>
    /// Spawned entries in creation order. Update only checks the head for removal, so at most one
    /// entry is destroyed per frame.
    /// </summary>
    Queue<GameObject> texts_queue = new Queue<GameObject>();
    /// <summary>
    /// Y positions of the five rows. Update moves to the next row in turn, and the last row wraps
    /// back to the first.
    /// </summary>
    int[] numb = { 120, 160, 200, 240, 280 };
    GameObject texts;
    /// <summary>
    /// Seconds until the next spawn may happen. Update counts it down while the barrage is shown.
    /// </summary>
    private float production_timer;
    private int Row_index;
    /// <summary>
    /// Row selector taken from the y of the last queued entry. It keeps its old value while the
    /// queue is empty.
    /// </summary>
    private int a;
    private Vector3 textpositon;
    private Quaternion textrotation;
    private BrrrageInfo content;
    /// <summary>
    /// True while the barrage is shown. While it is false, Update neither spawns nor removes
    /// entries.
    /// </summary>
    private bool closeInfo;
    /// <summary>
    /// Cursor that createDanMuEntity advances and wraps to 0 at the current list's count.
    /// </summary>
    private int index;
    private BarrageType type_;
    protected DateTime timp;
    /// <summary>
    /// Remaining cooldown in seconds. A value of 0 means sending is allowed.
    /// </summary>
    protected int Seconds;

    void OnEnable()
    {
        // Restores any cooldown left over from the last time the panel was disabled.
        starttime();
    }
    void Start()
    {
        close.onClick.AddListener(OnClose);
        Send.onClick.AddListener(OnSend);
        // Spawning starts on the first row, and the first spawn can happen after one second.
        Row_index = numb[0];
        textpositon = new Vector3(96f, Row_index, 0);
        textrotation.eulerAngles = new Vector3(0, 0, 0);
        production_timer = 1f;
        closeInfo = true;
        index = 0;
    }
   /// <summary>
   /// Works out the seconds elapsed since OnDisable stored barrageTime, built from the span's
   /// hours, minutes and seconds. If that is no more than the stored remaining cooldown, Send stays
   /// disabled for the difference. Example: 20 seconds stored and 8 seconds elapsed gives Seconds =
   /// 12.
   /// </summary>
   void starttime()
    {
        timp = DateTime.Now;
        TimeSpan ts = timp - GM.current.playerClub.barrageTime;
        int timer = ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
        if (timer <= GM.current.playerClub.barrageSeconds)
        {
            Seconds = GM.current.playerClub.barrageSeconds - timer;
            Send.enabled = false;
            UpdateTime.text = Seconds + "s";
            Send.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else
        {
            Seconds = 0;
        }
        // Runs even when Seconds is 0, because the coroutine's final branch is what re-enables
        // Send and restores its label.
        CountDown();
    }
    IEnumerator _countDownTime;
    private int lenght;
    void CountDown()
    {
        // Stops any countdown already running, so only one coroutine ever decrements Seconds.
        if (_countDownTime != null)
        {
            StopCoroutine(_countDownTime);
        }
        _countDownTime = CountDownTimes();
        StartCoroutine(_countDownTime);
    }
    /// <summary>
    /// Counts down only while Seconds is between 1 and 30. Example: starting at 3, the label shows
    /// 2s, 1s and 0s one second apart, and then the final branch resets the button. A value above
    /// 30 skips the loop and resets at once.
    /// </summary>
    IEnumerator CountDownTimes()
    {
        while (Seconds > 0&Seconds<=30)
        {
            Seconds--;
            yield return new WaitForSeconds(1f);
            UpdateTime.text = Seconds + "s";
        }
        if (Seconds<=0||Seconds>30)
        {
            Send.image.color = new Color(1f,1f,1f);
            UpdateTime.text = "发送";
            Send.enabled = true;
            Seconds = 0;
        }
    }

    void OnDisable()
    {
        // Saves the time and remaining cooldown so that starttime can resume them on the next
        // OnEnable.
        GM.current.playerClub.barrageTime = DateTime.Now;
        GM.current.playerClub.barrageSeconds = Seconds;
    }

    void OnSend()
    {
        StartCoroutine(SendTxt());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Checks run in this order: empty input, length, spaces, then forbidden words. Every failure
    /// except empty input also clears the field.
    /// </summary>
    IEnumerator SendTxt()
    {
        if (text.text == "")
        {
            CMM.current.ui.showSingletonMessage("未输入内容！", 1.5f);
            yield break;
        }
        // Each character in the U+4E00 to U+9FA5 range is replaced with two characters, so it
        // counts double against the limit of 30. That allows 15 such characters or 30 other
        // characters. Example: 16 of them become 32 characters and the message is rejected.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[\u4E00-\u9FA5]");
        string text_ = text.text;
        text_ = reg.Replace(text_, "**");
        if (text_.Length > 30)
        {
            CMM.current.ui.showSingletonMessage(l.localize("输入内容最大为15个字，请重新输入！"), 1.5f);
            text.text = "";
            yield break;
        }
        if (text.text.Contains(" "))
        {
            CMM.current.ui.showSingletonMessage(l.localize("输入内容不能包含空格"), 1.5f);
            text.text = "";
            yield break;
        }
        bool teramrkmatch = true;
        // A message is rejected if it contains any character string from the ForbidClubName
        // entries as a substring.
        ForbidClubName[] forbidClubName = CCEntityFactory.createBySource<ForbidClubName>();
        for (int i = 0, max = forbidClubName.Length; i < max; ++i)
        {
            if (text.text.Contains(forbidClubName[i].character))
            {
                teramrkmatch = false;
                break;
            }
        }
        if (teramrkmatch == true)
        {
            // The cooldown starts before the request is sent, so it applies even when the server
            // returns an error.
            timp = DateTime.Now;
            Seconds = 30;
            Send.enabled = false;
            UpdateTime.text = "30s";
            Send.image.color = new Color(0.58f, 0.58f, 0.58f);
            CountDown();
            SendCupMatchChatInfo request = new SendCupMatchChatInfo();
            request.matchId = GM.current.playerClub.matchId;
            // The text is copied into the request before the field is cleared.
            request.chatInfo = text.text;
            text.text = "";
            yield return StartCoroutine(request.sync());
            // On a server error the coroutine returns without syncToMemory, and the cooldown keeps
            // running.
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();  
            yield return new WaitForSeconds(1f);
            request = null;
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("输入内容包含不文明字符或不能识别符号"), 1.5f);
            text.text = "";
        }
    }
    /// <summary>
    /// Each press flips closeInfo, slides the button left or right, and shows or hides the barrage
    /// container.
    /// </summary>
    void OnClose()
    {
        if (closeInfo)
        {
            closeInfo = false;
            close.image.color = Color.gray;
            close.transform.DOLocalMoveX(-10.5f, 0.3f);
        }
        else
        {
            closeInfo = true;
            close.image.color = Color.white;
            close.transform.DOLocalMoveX(9.5f, 0.3f);
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        Danmu_parents.SetActive(closeInfo);
    }

    void Update()
    {
        if (closeInfo)
        {
            production_timer -= Time.deltaTime;
            lenght = 0;
            // The count is non-zero only when the new-info flag for the list matching type_ is
            // set, so nothing spawns without new data.
            if (GM.current.playerClub.newInfo && type_ == BarrageType.Normal)
            {
                lenght = GM.current.playerClub.barrage.Count;
            }
            else if (GM.current.playerClub.newCurrencyInfo && type_ == BarrageType.Currency)
            {
                lenght = GM.current.playerClub.currencyBarrage.Count;
            }
            if (production_timer <= 0 && lenght > 0)
            {
                int ind;
                // When a list's new-info flag is set, the newest (last) entry of that list is
                // displayed.
                if (GM.current.playerClub.newInfo && type_ == BarrageType.Normal)
                {
                    ind = GM.current.playerClub.barrage.Count - 1;
                }
                else if (GM.current.playerClub.newCurrencyInfo && type_ == BarrageType.Currency)
                {
                    ind = GM.current.playerClub.currencyBarrage.Count - 1;
                }
                else
                {
                    ind = index;
                }
                if (GM.current.playerClub.newInfo && type_ == BarrageType.Normal)
                {
                    content = GM.current.playerClub.barrage[ind];
                }
                else
                {
                    content = GM.current.playerClub.currencyBarrage[ind];
                }
                createDanMuEntity();
                // Currency entries are removed from the shared list once displayed. Normal entries
                // stay in their list.
                if (GM.current.playerClub.newCurrencyInfo && type_ == BarrageType.Currency)
                {
                    GM.current.playerClub.currencyBarrage.Remove(GM.current.playerClub.currencyBarrage[ind]);
                }
                int messageCount;
                // newInfo is checked first whatever type_ is, so only one flag is cleared per
                // spawn.
                if (GM.current.playerClub.newInfo)
                {
                    messageCount = GM.current.playerClub.barrage.Count;
                    GM.current.playerClub.newInfo = false;
                }
                else
                {
                    messageCount = GM.current.playerClub.currencyBarrage.Count;
                    GM.current.playerClub.newCurrencyInfo = false;
                }
                // With fewer than 5 messages in the list the next gap is 3 seconds. Otherwise it
                // is a random 0.2 to 0.5 seconds.
                if (messageCount < 5)
                {
                    production_timer = 3;
                }
                else
                {
                    production_timer = UnityEngine.Random.Range(0.2f, 0.5f);
                }
            }           
            // The last entry in the queue decides a, so the next spawn uses the row after the most
            // recent one. Example: newest at y 200 gives a = 4, which sets Row_index to 240.
            // Tweens only move x, so the y values compare exactly.
            foreach (var temp in texts_queue.ToArray())
            {
                if (temp.transform.localPosition.y == numb[0])
                {
                    a = 2;
                }
                else if (temp.transform.localPosition.y == numb[1])
                {
                    a = 3;
                }
                else if (temp.transform.localPosition.y == numb[2])
                {
                    a = 4;
                }
                else if (temp.transform.localPosition.y == numb[3])
                {
                    a = 5;
                }
                else if (temp.transform.localPosition.y == numb[4])
                {
                    a = 1;
                }
            }
            switch (a)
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

            if (texts_queue.Count > 0)
            {
                GameObject gma = texts_queue.Peek();
                // -999 is close to the tween target of -1200, so an entry is destroyed once it has
                // almost finished moving.
                if (gma.transform.localPosition.x < -999f)
                {
                    texts_queue.Dequeue();
                    DestroyImmediate(gma.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Places a copy of the prefab under Danmu_parents at x 800 on the current row and sets its
    /// text from content. It then moves it to x -1200 over a random 20 to 23 seconds.
    /// </summary>
    public void createDanMuEntity()
    {
        texts = Instantiate(textsdanmu, textpositon, textrotation) as GameObject;
        if (texts != null)
        {
            texts.transform.SetParent(Danmu_parents.transform);
            texts.transform.localScale = new Vector3(1f, 1f, 1f);
            textrotation.eulerAngles = new Vector3(0, 0, 0);
            texts.transform.localRotation = textrotation;
            texts.transform.localPosition = new Vector3(800, Row_index, 0);
            texts.transform.GetComponent<Text>().text = content.chatInfo;
            // Colours the entry green when newInfo is set and the message comes from the player's
            // own club and area.
            if (GM.current.playerClub.newInfo && content.clubId == GM.current.playerClub.id && content.clubAreaId == CMM.current.user.areaId && GM.current.playerClub.newInfo)
            {
                texts.transform.GetComponent<Text>().color = Color.green;
            }
            float time_ = UnityEngine.Random.Range(20f, 23f);
            texts.transform.DOLocalMoveX(-1200, time_);
            index++;
            int messageCount;
            if (GM.current.playerClub.newInfo && type_ == BarrageType.Normal)
            {
                messageCount = GM.current.playerClub.barrage.Count;
            }
            else
            {
                messageCount = GM.current.playerClub.currencyBarrage.Count;
            }
            if (index >= messageCount)
            {
                index = 0;
            }
        }
        texts_queue.Enqueue(texts);
    }
    /// <summary>
    /// Hides the input area, leaving a display-only barrage.
    /// </summary>
    public void SetSendActive()
    {
        sendObject.gameObject.SetActive(false);
    }
    /// <summary>
    /// Chooses whether Update reads the normal barrage list or the currency barrage list.
    /// </summary>
    public void SetType(BarrageType type)
    {
        type_ = type;
    }
    /// <summary>
    /// Clears both shared lists so that stale messages are not shown later. GM.IsAlive guards
    /// against GM having already been torn down.
    /// </summary>
    void OnDestroy()
    {
        texts_queue.Clear();
        if (GM.IsAlive && GM.current.playerClub.currencyBarrage != null)
        {
            GM.current.playerClub.currencyBarrage.Clear();
        }    
        if (GM.IsAlive && GM.current.playerClub.barrage != null)
        {
            GM.current.playerClub.barrage.Clear();
        }
    }

}
