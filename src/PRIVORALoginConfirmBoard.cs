/*
 * Waits for the entry-game reply behind a wait effect. After 60 seconds without it, or as soon as
 * a reconnect is flagged, it swaps in a message panel whose confirm button re-runs the entry sync.
 * Update drives the timer every frame, even while the first sync in Start is still pending, and
 * the board closes once the reply flag is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using PRIVORA;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class PRIVORALoginConfirmBoard : PRIVORAMaskBehaviour
{
  [SerializeField]
  protected Text text_;
  [SerializeField]
  protected Button OnConfirmButton_;

  [SerializeField]
  protected GameObject board_;

  [SerializeField]
  protected GameObject waitFx_;

  float detal;

  float waitTime = 60f; //等待60秒后出现重连对话框。

  bool showBoard = false;

  bool isReConnectOn = false;//断线重连弹窗
  bool isClick = false;

  // Use this for initialization
  IEnumerator Start()
  {
    //模拟长连接等待服务器连接动作。
    EntryGameWrapper wrapper = new EntryGameWrapper();
    yield return StartCoroutine(wrapper.sync());
    // On a failed first sync the confirm listener is still bound so the player can retry; the
    // listeners, panel and effect are left as they are.
    if (wrapper.hasServerError)
    {
      OnConfirmButton_.onClick.AddListener(Click);
      yield break;
    }
    DFCGM.current.initLoginPushEventListeners();

    board_.SetActive(false);
    yield return new WaitForSeconds(2);

    waitFx_.SetActive(true);
    OnConfirmButton_.onClick.AddListener(Click);
  }

  void Update()
  {
    Timer();
    if (isReConnectOn == false && DFCGM.current.isReConnect == true)
    {
      isReConnectOn = true;
      // Setting detal to the limit makes Timer treat the wait as expired, so the panel stays up
      // until a confirm resets it.
      detal = waitTime;
      ShowBoard();
    }
  }

  protected void Timer()
  {
    // Counts up to 60 seconds, about 3600 frames at 60 fps; HideBoard sets it back to 0 to restart
    // the wait.
    if (detal < waitTime)
    {
      detal += Time.deltaTime;
    }
    if (!showBoard && detal >= waitTime && !DFCGM.current.entryGameBack)
    {
      ShowBoard();
    }
    if (DFCGM.current.entryGameBack)
    {
      this.transform.PRIVORAClose();
    }
  }

  void ShowBoard()
  {
    showBoard = true;

    board_.SetActive(true);
    waitFx_.SetActive(false);
    setCode(800);
  }

  void HideBoard()
  {
    showBoard = false;
    detal = 0;
    board_.SetActive(false);
    waitFx_.SetActive(true);
  }

  public virtual void setCode(int code = 0)
  {
    this.text_.text = KOFStatusCode.privoraMessageByCode(code);
  }

  protected void Click()
  {
    CMM.current.playSoundEffect("Audio/hitButton");
    StartCoroutine(SyncClick());
  }

  protected IEnumerator SyncClick()
  {
    // isClick drops repeated presses while a sync is running; it is cleared on failure, and one
    // frame after success.
    if (isClick)
    {
      yield break;
    }
    isClick = true;

    //获得参赛玩家信息。
    EntryGameWrapper wrapper = new EntryGameWrapper();
    yield return StartCoroutine(wrapper.sync());

    //wrapper.hasServerError这个条件如果返回True先直接返回。

    if (wrapper.hasServerError)
    {
      isClick = false;
      yield break;
    }
    if (DFCGM.current.isReConnect)//断线重连初始化
    {
      DFCGM.current.isReConnect = false;
      isReConnectOn = false;
      DFCGM.current.initLoginPushEventListeners();
    }
    HideBoard();
    yield return new WaitForEndOfFrame();//等待一帧
    isClick = false;
  }
}
