/*
 * Drives a dialog that changes a bound phone number, binds a phone number, or binds a username and
 * password, depending on the BindingType given to LoadData. Each button handler checks the input
 * fields locally. On the first failure it plays a warning sound and shows a message from desc_.
 * Otherwise it starts a coroutine that syncs a request wrapper, stops on a server error and else
 * copies the result into memory. Changing a number takes two steps: NextClick verifies the current
 * number and its SMS code, then swaps btnNext_ for btnChange_ so ChangeClick can submit the new
 * number. Sending a code starts a 60-second lock on the send button, which OnDisable saves on
 * GM.current and starttime resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
public class AccountPhoneBindingBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button btnVerificationCode_;

    [SerializeField]
    protected Text textVerificationCode_;

    [SerializeField]
    protected Text title_;

    [SerializeField]
    protected Button btnBinding_;

    [SerializeField]
    protected Button btnNext_;

    [SerializeField]
    protected Button btnChange_;

    [SerializeField]
    protected InputField inputPhoneNum_;

    [SerializeField]
    protected InputField inputPassWord_;
    [SerializeField]
    protected InputField inputPassWordAgain_;

    [SerializeField]
    protected InputField inputVerificationCode_;

    [SerializeField]
    protected InputField account_;

    [SerializeField]
    protected GameObject PhoneBorad_;

    [SerializeField]
    protected GameObject accountPwdBorad_;

    [SerializeField]
    protected GameObject desc;

    [SerializeField]
    protected Button btnBindingPhone_;

    /// <summary>
    /// Message keys picked by fixed index: LoadData reads 10, 11 and 13 for the title and the
    /// handlers read the rest up to 17, so the array needs at least 18 entries.
    /// </summary>
    [SerializeField]
    protected string[] desc_;

    /// <summary>
    /// Set by LoadData; ChangeClick uses it to decide whether re-entering the bound number is an
    /// error, and IEChangeClick uses it to pick the request type.
    /// </summary>
    BindingType type_;
    void Start()
    {
        btnVerificationCode_.onClick.AddListener(verificationCodeClick);
        btnNext_.onClick.AddListener(NextClick);
        // Both btnChange_ and btnBindingPhone_ route to ChangeClick; which request is sent is
        // decided later from type_.
        btnChange_.onClick.AddListener(ChangeClick);
        btnBinding_.onClick.AddListener(BtnBindingClick);
        //如需要绑定修改为需要绑定，这里在调用一遍
        btnBindingPhone_.onClick.AddListener(ChangeClick);
        // Resumes any countdown left from the last time the board was disabled.
        starttime();
    }

    public void LoadData(BindingType type)
    {
        type_ = type;
        // Change mode pre-fills the currently bound number so NextClick can verify it before a new
        // one is entered.
        if (type == BindingType.Change)
        {
            PhoneBorad_.gameObject.SetActive(true);
            accountPwdBorad_.gameObject.SetActive(false);
            btnNext_.gameObject.SetActive(true);
            title_.text = desc_[11];
            inputPhoneNum_.text = GM.current.playerClub.phoneNumber;
        
        }
        else if (type == BindingType.Phone)
        {
            // Phone mode binds in a single step through btnBindingPhone_ and ChangeClick.
            PhoneBorad_.gameObject.SetActive(true);
            accountPwdBorad_.gameObject.SetActive(false);
            btnBindingPhone_.gameObject.SetActive(true);
            title_.text = desc_[13];
            
        }
        else {
            // Any other type shows only the username and password panel, moved to a fixed local
            // position.
            PhoneBorad_.gameObject.SetActive(false);
            title_.text = desc_[10];
            accountPwdBorad_.transform.localPosition = new Vector3(35f,40f,0f);
        }

    }
    /// <summary>
    /// 验证手机接口验证
    /// </summary>
    void NextClick() {
        // Checks use trimmed text, so a field of only spaces counts as empty; fewer than 11
        // characters is rejected, while longer input passes.
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[0]), 1.5f);
            return;
        }

        if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[1]), 1.5f);
            return;
        }

        if(inputVerificationCode_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // The entered code is compared locally with GM.current.playerClub.smscode, so a mismatch
        // never reaches the server.
        if (!GM.current.playerClub.smscode.Equals(inputVerificationCode_.text.Trim()))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[9]), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IENextClick());
    }
    IEnumerator IENextClick()
    {
        ChangeBinding1Wrapper wrap = new ChangeBinding1Wrapper();
        wrap.cuid = CMM.current.getCuid();
        wrap.phoneNumber = inputPhoneNum_.text.Trim();
        wrap.smscode = inputVerificationCode_.text.Trim();
        // On a server error the fields stay filled and the board stays on the Next step.
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();
        // On success the fields are cleared for the new number and btnChange_ replaces btnNext_,
        // so the next submit goes through ChangeClick.
        inputPhoneNum_.text = "";
        inputVerificationCode_.text = "";
        btnNext_.gameObject.SetActive(false);
        btnChange_.gameObject.SetActive(true);
        // Unlocking the send button and zeroing Seconds lets a code for the new number be
        // requested at once; a countdown still running sees zero after its current one-second wait
        // and exits, restoring the same text.
        btnVerificationCode_.image.color = Color.white;  //倒计时mask颜色
        textVerificationCode_.text =DFCI.Loginlocalize("发送验证码");
        btnVerificationCode_.enabled = true;
        Seconds = 0;
    }
    void ChangeClick() {
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[0]), 1.5f);
            return;
        }

        if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[1]), 1.5f);
            return;
        }

        // Re-entering the currently bound number is rejected only in Change mode; Phone mode skips
        // this check.
        if (GM.current.playerClub.phoneNumber.Equals(inputPhoneNum_.text.Trim())&&type_==BindingType.Change)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[17]), 1.5f);
            return;
        }

        if (inputVerificationCode_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[6]), 1.5f);
            return;
        }
        if (!GM.current.playerClub.smscode.Equals(inputVerificationCode_.text.Trim()))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[9]), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEChangeClick());
    }
    IEnumerator IEChangeClick()
    {
        // Phone mode sends PhoneBinding and every other mode sends ChangeBinding2Wrapper; both
        // take the cuid from CMM.current.user rather than getCuid.
        if (type_ == BindingType.Phone)
        {
           
            PhoneBinding wrap = new PhoneBinding();
            wrap.cuid = CMM.current.user.cuid;
            wrap.phoneNumber = inputPhoneNum_.text.Trim();
            wrap.smscode = inputVerificationCode_.text.Trim();
            yield return StartCoroutine(wrap.sync());
            if (wrap.hasServerError)
            {
                yield break;
            }
            wrap.syncToMemory();
            CMM.current.ui.showSingletonMessage(l.localize(desc_[15]), 1.5f);
            wrap = null;
        }
        else
        {
            
            ChangeBinding2Wrapper wrap = new ChangeBinding2Wrapper();
            wrap.cuid = CMM.current.user.cuid;
            wrap.phoneNumber = inputPhoneNum_.text.Trim();
            wrap.smscode = inputVerificationCode_.text.Trim();
            yield return StartCoroutine(wrap.sync());
            if (wrap.hasServerError)
            {
                yield break;
            }
            wrap.syncToMemory();
            CMM.current.ui.showSingletonMessage(l.localize(desc_[16]), 1.5f);
            wrap = null;

        }
        // Reached only when the chosen request had no server error.
        UIExtend.CCClose(this.transform, true);
    }
    /// <summary>
    /// 绑定账号密码接口验证
    /// </summary>
    void BtnBindingClick() {
        if (account_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[12]), 1.5f);
            return;
        }
        // Usernames must be 1 to 12 trimmed characters; passwords need at least 6, with no upper
        // bound checked.
        if (account_.text.Trim().Length > 12)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[14]), 1.5f);
            return;
        }
        if (inputPassWord_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[2]), 1.5f);
            return;
        }

        if (inputPassWord_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[3]), 1.5f);
            return;
        }

        if (inputPassWordAgain_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[5]), 1.5f);
            return;
        }
        if (inputPassWordAgain_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[3]), 1.5f);
            return;
        }

        string password = inputPassWord_.text.Trim();
        // Both entries must match exactly after trimming; for example "abc123" and "abc124" fail
        // here with the message at index 4.
        if (password.Length > 0 && !inputPassWordAgain_.text.Trim().Equals(password))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[4]), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEBindingClick());
    }
    IEnumerator IEBindingClick()
    {
        BindUsernameAndPassword wrap = new BindUsernameAndPassword();
        wrap.cuid = CMM.current.getCuid();
        wrap.username = account_.text.Trim();
        // The confirmation field is sent as the password; by this point it equals the first entry.
        wrap.password = inputPassWordAgain_.text.Trim();
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();
        // On a server error the coroutine has already stopped, so the board stays open with its
        // input kept.
        UIExtend.CCClose(this.transform, true);
        CMM.current.ui.showSingletonMessage(l.localize(desc_[15]), 1.5f);
    }
    protected void verificationCodeClick()
    {
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[0]), 1.5f);
            return;
        }

        if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize(desc_[1]), 1.5f);
            return;
        }

        // Only the number is checked before a code is requested; the code field is not needed yet.
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(SendSmscode());
    }

    IEnumerator SendSmscode()
    {
        SendVerificationCodeWrapper wrap = new SendVerificationCodeWrapper();
        wrap.cuid = CMM.current.getCuid();
        wrap.phoneNumber = inputPhoneNum_.text.Trim();
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
        {
            yield break;
        }
        wrap.syncToMemory();
        // The 60-second lock is applied only after the server accepts the request, so a failed
        // send leaves the button usable.
        Seconds = 60;
        btnVerificationCode_.image.color = Color.black;
        textVerificationCode_.text = "60s";
        btnVerificationCode_.enabled = false;
        CountDown();
        CMM.current.ui.showSingletonMessage(l.localize(desc_[8]), 1.5f);
    }
    void starttime()
    {
        // Seconds elapsed since the board was last disabled, built from the Hours, Minutes and
        // Seconds parts of the gap. Example: disabled 20 s ago with 45 s saved gives Seconds = 25
        // and a locked button showing 25s; disabled 50 s ago gives 0.
        TimeSpan countdownTime = System.DateTime.Now - GM.current.countDownTime;
        int time = countdownTime.Hours * 3600 + countdownTime.Minutes * 60 + countdownTime.Seconds;
        if (time <= GM.current.seconds)
        {
            Seconds = GM.current.seconds - time;
            btnVerificationCode_.enabled = false;
            textVerificationCode_.text = Seconds+"s";
            btnVerificationCode_.image.color = Color.black;
        }
        else
        {
            Seconds = 0;
        }
        // Called in both cases: with Seconds at 0 the loop is skipped and the button is set back
        // to its send state.
        CountDown();
    }
    /// <summary>
    /// Remaining lock time shared by the send, resume, countdown and disable paths; the countdown
    /// loop runs only while it lies from 1 to 60.
    /// </summary>
    int Seconds = 0;

    /// <summary>
    /// 验证码倒计时
    /// </summary>
    IEnumerator CountDownTime_ = null;
    /// <summary>
    /// Each pass decrements first, then waits one second and shows the new value, so from 60 the
    /// label reads 59s after one second and 0s after sixty, after which the button is unlocked.
    /// </summary>
    IEnumerator CountDownTime()
    {
        while (Seconds <= 60&&Seconds > 0)
        {
            Seconds--;
            yield return new WaitForSeconds(1);
            textVerificationCode_.text = Seconds + "s";
        }

        if (Seconds <= 0 || Seconds > 60)
        { 
            btnVerificationCode_.image.color = Color.white;
            textVerificationCode_.text =DFCI.Loginlocalize("发送验证码");
            btnVerificationCode_.enabled = true;
        }
    }

    /// <summary>
    /// Stops the previous countdown held in CountDownTime_ before starting a new one, so a second
    /// send never runs two timers at once.
    /// </summary>
    void CountDown() {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }

    private void OnDisable()
    {
        // Saves the time and remaining seconds so starttime can subtract the time away when the
        // board is opened again.
        GM.current.countDownTime = System.DateTime.Now;
        GM.current.seconds = Seconds;
        CMM.current.ui.show<ClubInfoBoard>();
    }
}
