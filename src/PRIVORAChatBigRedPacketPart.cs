/*
 * Shows a red-packet chat bubble and opens it or shows its claim history on click. LoadRedPacket
 * turns the packet's state and this club's claim state into a label, a button tint and a
 * clickState. The Open coroutine reads clickState: 0 asks the server to open the packet and
 * updates the label and the message from the reply, and any other value fetches and shows the
 * packet's detail record. isExe keeps a second click from starting an overlapping request.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatBigRedPacketPart:MonoBehaviour
{
    [UnityEngine.SerializeField]
    protected Button OpenButton_;
    [UnityEngine.SerializeField]
    protected GameObject Open_;
    [UnityEngine.SerializeField]
    protected Text PackStateText_;
    [UnityEngine.SerializeField]
    protected Text RecivedText_;
    [UnityEngine.SerializeField]
    protected PRIVORABillboardShow BillboardShow_;
    [UnityEngine.SerializeField]
    PRIVORAChatRedPackMsg msg_;
    /// <summary>
    /// Cleared on every exit path of Open so that the bubble can be clicked again.
    /// </summary>
    bool isExe = false;
    private void Awake()
    {
        OpenButton_.onClick.AddListener(OnOpenClick);
    }
    private void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, which would leave isExe stuck at
        // true, so it is reset on re-enable.
        isExe = false;
    }
    public void LoadRedPacket(PRIVORAChatRedPackMsg msg)
    {
        msg_ = msg;
        // state 0 is still available and clubState 0 means this club has not claimed it; state 1
        // shows "all taken", and any other state shows "expired".
        if(msg.state == 0)
        {
            if(msg.clubState == 0)
            {
                PackStateText_.text = stateStr[0];
                clickState = 0;
            }
            else
            {
                PackStateText_.text = stateStr[1];
                clickState = 1;
            }
        }
        else if(msg.state == 1)
        {
            PackStateText_.text = stateStr[2];
            clickState = 1;
        }
        else
        {
            PackStateText_.text = stateStr[3];
            clickState = 1;
        }
        if (msg.word != null)
        {
            BillboardShow_.Show(msg.word,260);
        }
        // Full white only while claimable; every other state is drawn at 70% alpha.
        OpenButton_.image.color = msg.state == 0 && msg.clubState == 0 ? Color.white : new Color(1, 1, 1, 0.7f);
        RecivedText_.gameObject.SetActive(false);
    }
    public void OnOpenClick()
    {
        StartCoroutine(Open());
    }
    IEnumerator Open()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (msg_ == null)
        {
            isExe = false;
            yield break;
        }
        if(clickState == 0)
        {
            var req = new PRIVORAOpenRedPackWrapper();
            req.redPackId = msg_.redPackId;
            yield return StartCoroutine(req.sync());
            if(req.hasServerError)
            {
                isExe = false;
                yield break;
            }
            req.syncToMemory();
            if(req.redPackState == 0)
            {
                clickState = 1;
                PackStateText_.text = stateStr[1];
                RecivedText_.gameObject.SetActive(true);
                RecivedText_.text = string.Format("您已经领取了{0}的红包", req.redPack.sendClubName);
                // Written back into the shared message so a recycled list row reloading this data
                // shows it as claimed rather than openable.
                msg_.clubState = 1;
                CMM.current.ui.show<PRIVORARedPacketReciveBoard>("Prefabs/UI/RedPacket/").LoadData(req.redPack, req.redPackOpenRecords);
            }
            else if(req.redPackState == 1)
            {
                clickState = 1;
                CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("这个红包已抢光!")), 1.5f);
                PackStateText_.text = stateStr[2];
                msg_.state = 1;
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("这个红包已过期!")), 1.5f);
                clickState = 1;
                PackStateText_.text = stateStr[3];
                msg_.state = 2;
            }
            OpenButton_.image.color = new Color(1, 1, 1, 0.7f);
        }
        else
        {
            var req = new PRIVORAGetRedPackDeatilByIdWrapper();
            req.redPackId = msg_.redPackId;
            yield return StartCoroutine(req.sync());
            if(req.hasServerError)
            {
                isExe = false;
                yield break;
            }
            req.syncToMemory();
            CMM.current.ui.showPRIVORAScale<PRIVORARedPacketRecordDetailBoard>("Prefabs/UI/RedPacket/").LoadData(req.redPack, req.redPackOpenRecords);
        }
        isExe = false;
    }
    /// <summary>
    /// Labels indexed by the values chosen in LoadRedPacket and Open: open, opened, all taken,
    /// expired.
    /// </summary>
    string[] stateStr = new[] { "开", "已开", "已抢光", "已过期" };
    /// <summary>
    /// Starts at 1, the details mode, until LoadRedPacket sets it.
    /// </summary>
    int clickState = 1;
    public float AutoHeight
    {
        get
        {
            // Drops the hidden received line from the height; for example a 200 high bubble with a
            // 30 high line reports 170 until a claim shows the line.
            float h = this.GetComponent<RectTransform>().sizeDelta.y;
            if(!RecivedText_.gameObject.activeSelf)
            {
                h -= RecivedText_.GetComponent<RectTransform>().sizeDelta.y;
            }
            return h;
        }
    }
}
