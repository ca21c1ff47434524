/*
 * Drives a panel for a challenge between two clubs. With no appointment id it lets the player
 * compose a new challenge: the deposit comes from a five-step toggle table and the handicap steps
 * between -10 and 10. With an id it first fetches the appointment. Then, by the passed state, it
 * shows an editable view, an accepted summary, or an incoming challenge with accept and refuse
 * buttons. Every action opens a confirmation board whose callback starts a coroutine that sends
 * one request and always refreshes the sibling PKMatchBorad; only on success does it store the
 * result, show a message and close this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKMatchRankBorad : MonoBehaviour
{
    [SerializeField]
    protected ToggleGroupController toggles_;
    [SerializeField]
    protected Text titleTxt_;
    [SerializeField]
    protected GameObject rankPanle_;
    [SerializeField]
    protected Button confirmBtn_;
    [SerializeField]
    protected Text confirmTxt_;
    [SerializeField]
    protected Button cancelBtn;
    [SerializeField]
    protected Button subBtn_;
    [SerializeField]
    protected Button addBtn_;
    [SerializeField]
    protected Text ballNumTxt_;
    [SerializeField]
    protected GameObject challengedPanle_;
    [SerializeField]
    protected Button refuseBtn_;
    [SerializeField]
    protected Button agreeBtn_;
    [SerializeField]
    protected Text challengedTxt_;
    private PKMatchBorad pKMatchBorad_;

    /// <summary>
    /// number holds the chosen deposit and starts at the first table entry. An appointmentId_ of -1
    /// marks a new challenge with no server record. ballnum is the signed handicap.
    /// </summary>
    int number = 20, appointmentId_ = -1, ballnum;
    /// <summary>
    /// Toggle index i maps to ballnums[i], so toggle 2 means a deposit of 100; Gettooglestnum and
    /// SetNum both assume exactly five entries.
    /// </summary>
    int[] ballnums = { 20, 50, 100, 500, 1000 };
    /// <summary>
    /// While true, the confirm button stays visible whatever the player changes, since a new
    /// challenge has no stored values to compare against.
    /// </summary>
    bool isFirst = true;
    int clubId_;
    string clubName_;
    /// <summary>
    /// oldnumber and oldballlnum hold the fetched values; they are used to detect edits and to
    /// charge only a deposit increase. For a new challenge they stay 0.
    /// </summary>
    private int oldnumber;
    private int oldballlnum;
    /// <summary>
    /// Club id taken from the fetched appointment; it is compared with the player's club to decide
    /// which side gives the handicap.
    /// </summary>
    private int rankClubid;

    void Start()
    {
        confirmBtn_.onClick.AddListener(confirmBtnClick);
        subBtn_.onClick.AddListener(subBtnClick);
        addBtn_.onClick.AddListener(addBtnClick);
        cancelBtn.onClick.AddListener(cancelBtnClick);
        refuseBtn_.onClick.AddListener(refuseBtnClick);
        agreeBtn_.onClick.AddListener(agreeBtnClick);
        // Finds the list board under the same parent; every request coroutine refreshes it.
        pKMatchBorad_ = transform.parent.GetComponentInChildren<PKMatchBorad>();
    }

    public void loadData(PKMatchBattleInfo info)
    {
        appointmentId_ = info.appointmentId;
        clubId_ = info.clubId;
        clubName_ = info.name;
        // A non-negative id means the record must be fetched before any view is filled; otherwise
        // the compose view opens directly.
        if (appointmentId_ >= 0)
            StartCoroutine(IEloadData(info.state));
        else
            loadRankData();
    }

    IEnumerator IEloadData(PKMatchType state)
    {
        GetAppointment request = new GetAppointment();
        request.appointmentId = appointmentId_;
        yield return StartCoroutine(request.sync());
        // On a server error nothing is loaded and no view is switched.
        if (request.hasServerError)
            yield break;
        number = request.appointment.deposit;
        oldnumber = request.appointment.deposit;
        ballnum = request.appointment.letBalls;
        oldballlnum = request.appointment.letBalls;
        rankClubid = request.appointment.clubId;
        // Battle and AlreadyBattle both open the editable view, AgreeBattle opens the summary, and
        // any other state opens the incoming-challenge view.
        if (state == PKMatchType.Battle || state == PKMatchType.AlreadyBattle)
            loadRankData();
        else if (state == PKMatchType.AgreeBattle)
            loadAgreeBattleData();
        else
            loadChallengedData();
    }

    void loadAgreeBattleData()
    {
        titleTxt_.text = "约战成功";
        rankPanle_.gameObject.SetActive(false);
        challengedPanle_.gameObject.SetActive(true);
        refuseBtn_.gameObject.SetActive(false);
        agreeBtn_.gameObject.SetActive(false);
        var homeName = "";
        var awayName = "";
        int showball = Mathf.Abs(ballnum);
        // The sign decides who gives. With ballnum 3 and rankClubid equal to the player's club id,
        // the player's club is printed first and clubName_ second; -3 swaps them; both cases show
        // 3.
        if (ballnum >= 0)
        {
            homeName = rankClubid == GM.current.playerClub.id ? GM.current.playerClub.name : clubName_;
            awayName = rankClubid == GM.current.playerClub.id ? clubName_ : GM.current.playerClub.name;
        }
        else
        {
            homeName = rankClubid == GM.current.playerClub.id ? clubName_ : GM.current.playerClub.name;
            awayName = rankClubid == GM.current.playerClub.id ? GM.current.playerClub.name : clubName_;
        }
        // A zero handicap leaves the handicap line out of the summary.
        if (ballnum != 0)
        {
            challengedTxt_.text = string.Format("双方约战成功\n金球币数量：{0}\n{1}让{2}：{3}球", number, homeName, awayName, showball);
        }
        else
        {
            challengedTxt_.text = string.Format("双方约战成功\n金球币数量：{0}", number);
        }
    }

    /// <summary>
    /// Linear search of the deposit table; an amount not in it falls back to index 0, so 500 gives
    /// 3 but 30 gives 0.
    /// </summary>
    int Gettooglestnum(int amount)
    {
        for (int i = 0; i < 5; i++)
        {
            if (ballnums[i] == amount)
                return i;
        }
        return 0;
    }

    void loadRankData()
    {
        titleTxt_.text = "发起约战";
        rankPanle_.gameObject.SetActive(true);
        challengedPanle_.gameObject.SetActive(false);
        // New challenge: resets the displayed handicap, selects the first toggle and sets the
        // deposit to 20, with confirm shown at once.
        if (appointmentId_ < 0)
        {
            ballNumTxt_.text = "0";
            toggles_.reFresh(0, 0);
            number = 20;
            confirmTxt_.text = "确认";
            isFirst = true;
            confirmBtn_.gameObject.SetActive(true);
        }
        else
        {
            // Existing appointment: shows the fetched values and hides confirm until SetNum or the
            // handicap buttons see a change.
            ballNumTxt_.text = ballnum.ToString();
            toggles_.reFresh(Gettooglestnum(this.number), 0);
            confirmTxt_.text = "修改";
            confirmBtn_.gameObject.SetActive(false);
            isFirst = false;
        }
        //撤销按钮是否可以显示
        cancelBtn.gameObject.SetActive(appointmentId_ >= 0);
    }

    void confirmBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Neither branch sends anything until the player accepts the confirmation board.
        if (appointmentId_ < 0) {
            CMM.current.ui
                .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认发起约战？")
                .OnConfirm = () => {
                    StartCoroutine(IEconfirmBtnClick());
                };
        } else {
            CMM.current.ui
                .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认修改约战信息？")
                .OnConfirm = () => {
                    StartCoroutine(IEUpdateBtnClick());
                };
        }
    }

    IEnumerator IEconfirmBtnClick()
    {
        // Only the increase over the stored deposit must be covered. With oldnumber 50 and number
        // 100, at least 50 coins are needed; for a new challenge oldnumber is 0, so the whole
        // deposit is checked. Lowering the deposit never blocks.
        if (number > oldnumber && number - oldnumber > GM.current.playerClub.goldenAwardsNumber)
        {
            CMM.current.ui
                .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "金球币不足，是否前往充值？")
                .OnConfirm = () => {
                    CMM.current.ui.showScale<RechargeGoldenAwardsBoard>();
                };
            yield break;
        }
        sendAppointment request = new sendAppointment();
        request.toClubId = clubId_;
        request.deposit = number;
        request.letBalls = ballnum;
        yield return StartCoroutine(request.sync());
        // On a server error the list is refreshed but this panel stays open.
        if (request.hasServerError) {
            pKMatchBorad_.updateData();
            yield break;
        }
        request.syncToMemory();
        CMM.current.ui.showSingletonMessage(l.localize("发起约战成功，等待对方应战"), 1.5f);
        pKMatchBorad_.updateData();
        transform.CCClose(true);
    }

    IEnumerator IEUpdateBtnClick()
    {
        changeAppointment request = new changeAppointment();
        request.appointmentId = appointmentId_;
        request.deposit = number;
        request.letBalls = ballnum;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) {
            pKMatchBorad_.updateData();
            yield break;
        }
        request.syncToMemory();
        CMM.current.ui.showSingletonMessage(l.localize("修改约战信息成功，等待对方应战"), 1.5f);
        pKMatchBorad_.updateData();
        transform.CCClose(true);
    }
    void cancelBtnClick()
    {
        CMM.current.ui
            .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认撤销约战？")
            .OnConfirm = () => {
                // Type 0 marks a withdrawal; refuseBtnClick sends the same request with type 1.
                StartCoroutine(IEcancelBtnClick(0));
            };
    }

    IEnumerator IEcancelBtnClick(int cancel)
    {
        cancelAppointment request = new cancelAppointment();
        request.appointmentId = appointmentId_;
        request.type = cancel;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) {
            pKMatchBorad_.updateData();
            yield break;
        }
        request.syncToMemory();
        // The message is chosen from the same type value that was sent.
        if (cancel == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("撤销约战成功"), 1.5f);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("拒绝约战成功"), 1.5f);
        }
        pKMatchBorad_.updateData();
        transform.CCClose(true);
    }

    public void SetNum()
    {
        // The toggle index must be 0 to 4. Confirm shows only if the deposit differs from the
        // fetched value or the challenge is new.
        number = ballnums[toggles_.GetToggleIndex()];
        confirmBtn_.gameObject.SetActive(number != oldnumber || isFirst);
    }

    void subBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // At -10 the press is rejected with a message, so these buttons keep ballnum within -10 to
        // 10.
        if (ballnum <= -10)
        {
            CMM.current.ui.showSingletonMessage(l.localize("最大让球数为-10"), 1.5f);
            return;
        }
        ballnum--;
        ballNumTxt_.text = ballnum.ToString();
        // The visibility check here compares only the handicap against its fetched value.
        confirmBtn_.gameObject.SetActive(ballnum != oldballlnum || isFirst);
    }

    void addBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (ballnum >= 10)
        {
            CMM.current.ui.showSingletonMessage(l.localize("最大让球数为10"), 1.5f);
            return;
        }
        ballnum++;
        ballNumTxt_.text = ballnum.ToString();
        confirmBtn_.gameObject.SetActive(ballnum != oldballlnum || isFirst);
    }
    

    void loadChallengedData()
    {
        titleTxt_.text = "对方约战";
        rankPanle_.gameObject.SetActive(false);
        challengedPanle_.gameObject.SetActive(true);
        // A positive ballnum means the challenger gives the player that many balls, shown in blue.
        // A negative one means the player gives, shown as -ballnum in red.
        if (ballnum != 0)
        {
            if (ballnum > 0)
            {
                challengedTxt_.text = string.Format("{0}对你发起了约战\n金球币数量：{1}\n对方让你：<color=blue>{2}球</color>", clubName_, number, ballnum);
            }
            else
            {
                challengedTxt_.text = string.Format("{0}对你发起了约战\n金球币数量：{1}\n你让对方：<color=red>{2}球</color>", clubName_, number, -ballnum);
            }
        }
        else
        {
            challengedTxt_.text = string.Format("{0}对你发起了约战\n金球币数量：{1}", clubName_, number);
        }
    }

    void refuseBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        CMM.current.ui
            .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认拒绝约战？")
            .OnConfirm = () => {
                // Refusal reuses the cancel coroutine with type 1.
                StartCoroutine(IEcancelBtnClick(1));
            };
    }

    void agreeBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui
            .show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认同意约战？")
            .OnConfirm = () => {
                StartCoroutine(IEagreeBtnClick());
            };
    }

    IEnumerator IEagreeBtnClick()
    {
        // Only the appointment id is sent; the deposit and handicap are not part of this request.
        PKMatchAgreeBattle request = new PKMatchAgreeBattle();
        request.appointmentId = appointmentId_;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) {
            pKMatchBorad_.updateData();
            yield break;
        }
        request.syncToMemory();
        CMM.current.ui.showSingletonMessage(l.localize("同意约战，请准时参加对战"), 1.5f);
        pKMatchBorad_.updateData();
        transform.CCClose(true);
    }
}
