/*
 * Runs a Unity panel that binds the account to a phone number or to a username and password, or
 * changes the bound phone. LoadData picks the visible sub-board by type, and type_ later decides
 * which request ChangeClick sends. Each button handler checks its inputs and, on the first
 * failure, plays a warning sound and usually shows a localized message. Otherwise it starts a
 * coroutine that syncs a request wrapper and calls syncToMemory unless the server reports an
 * error. The code-resend countdown lives in Seconds: OnDisable saves it on DFCGM.current,
 * starttime restores it, and CountDown keeps only one countdown coroutine running.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORAAccountPhoneBindingBoard : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Button btnVerificationCode_;
    [SerializeField]
    protected Text textVerificationCode_;
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Button btnBinding_; //账密绑定
    [SerializeField]
    protected Button btnNext_;  //手机绑定第一步下一步按钮
    [SerializeField]
    protected Button btnChange_;  //手机绑定确定按钮
    [SerializeField]
    protected InputField inputPhoneNum_;
    [SerializeField]
    protected InputField inputPassWord_;
    [SerializeField]
    protected InputField inputPassWordAgain_;
    [SerializeField]
    protected InputField inputVerificationCode_;
    [SerializeField]
    protected InputField account_;  //账密账户
    [SerializeField]
    protected GameObject PhoneBorad_;
    [SerializeField]
    protected GameObject accountPwdBorad_;
    [SerializeField]
    protected GameObject desc;
    [SerializeField]
    protected Button btnBindingPhone_;
    /// <summary>
    /// Message table read by fixed index, up to 17, so the inspector array needs at least 18
    /// entries or the handlers throw IndexOutOfRangeException.
    /// </summary>
    [SerializeField]
    protected String[] desc_;

    /// <summary>
    /// Set only by LoadData and holds the enum's zero value until then; ChangeClick and
    /// IEChangeClick both branch on it.
    /// </summary>
    private PRIVORABindingType type_;   //页面类型

    /// <summary>
    /// btnChange_ and btnBindingPhone_ share ChangeClick, which tells a new binding from a change
    /// by type_. starttime runs last so a restored countdown can disable the code button.
    /// </summary>
    private void Start()
    {
        
        btnVerificationCode_.onClick.AddListener(verificationCodeClick);
        btnNext_.onClick.AddListener(NextClick);
        btnChange_.onClick.AddListener(ChangeClick);
        btnBinding_.onClick.AddListener(BtnBindingClick);
        btnBindingPhone_.onClick.AddListener(ChangeClick);

        starttime();
    }

    //加载数据
    public void LoadData(PRIVORABindingType type){
        type_ = type;


        // Change mode starts at step one: btnNext_ is shown and the phone field is prefilled with
        // the bound number, which must be confirmed with a code in NextClick.
        if (type == PRIVORABindingType.Change)
        {
            PhoneBorad_.gameObject.SetActive(true);
            accountPwdBorad_.gameObject.SetActive(false);
            btnNext_.gameObject.SetActive(true);
            title_.text = desc_[11];
            inputPhoneNum_.text = DFCGM.current.PRIVORAPlayerClub.phoneNumber;
        }
        else if (type == PRIVORABindingType.Phone) 
        {
            PhoneBorad_.gameObject.SetActive(true);
            accountPwdBorad_.gameObject.SetActive(false);
            btnBindingPhone_.gameObject.SetActive(true);
            title_.text = desc_[13];
        }
        else 
        {
            PhoneBorad_.gameObject.SetActive(false);
            title_.text = desc_[10];
            // Only the account board's position is set here; its active state stays as the prefab
            // has it.
            accountPwdBorad_.transform.localPosition = new Vector3(35, 40, 0);
        }
    }

    //下一步（绑定）
    private void NextClick() {
        // Same phone checks as ChangeClick and verificationCodeClick: empty after trimming, then
        // fewer than 11 characters. Only length is tested, so any text of 11 or more characters
        // passes.
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[0].localize(), 1.5f);
            return;
        }

        if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[1].localize(), 1.5f);
            return;
        }

        if (inputVerificationCode_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        // The code is checked locally against PRIVORAPlayerClub.smscode before any request, by
        // exact match of the trimmed text; a null smscode would throw NullReferenceException here.
        if(!(DFCGM.current.PRIVORAPlayerClub.smscode.Equals(inputVerificationCode_.text.Trim()))){
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[9].localize(), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(IENextClick());
    }

    /// <summary>
    /// Step one of a phone change. On success it clears both fields, swaps btnNext_ for btnChange_
    /// and unlocks the code button so a new code can be requested for the new number.
    /// </summary>
    private IEnumerator IENextClick() {
        PRIVORAChangeBinding1Wrapper privoraChangeBinding1Wrapper = new PRIVORAChangeBinding1Wrapper();
        privoraChangeBinding1Wrapper.cuid = CMM.current.getCuid();
        privoraChangeBinding1Wrapper.phoneNumber = inputPhoneNum_.text.Trim();
        privoraChangeBinding1Wrapper.smscode = inputVerificationCode_.text.Trim();
        yield return StartCoroutine(privoraChangeBinding1Wrapper.sync());
        // On a server error the coroutine stops with the fields unchanged, so the user can retry.
        if (privoraChangeBinding1Wrapper.hasServerError){
            yield break;
        }
        privoraChangeBinding1Wrapper.syncToMemory();

        inputPhoneNum_.text = "";
        inputVerificationCode_.text = "";
        btnNext_.gameObject.SetActive(false);
        btnChange_.gameObject.SetActive(true);
        btnVerificationCode_.image.color = Color.white;
        textVerificationCode_.text = DFCI.Loginlocalize("发送验证码");
        btnVerificationCode_.enabled = true;
        // A running countdown sees Seconds at 0 after its next one-second wait, leaves its loop
        // and resets the button itself.
        Seconds = 0;
    }

    //确定（更换）
    private void ChangeClick()
    {
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[0].localize(), 1.5f);
            return;
        }

        if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[1].localize(), 1.5f);
            return;
        }

        // Re-entering the currently bound number is rejected only in Change mode.
        if (DFCGM.current.PRIVORAPlayerClub.phoneNumber.Equals(inputPhoneNum_.text.Trim()) && type_ == PRIVORABindingType.Change)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[17].localize(), 1.5f);
            return;
        }

        if (inputVerificationCode_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[6].localize(), 1.5f);
            return;
        }

        if (!(DFCGM.current.PRIVORAPlayerClub.smscode.Equals(inputVerificationCode_.text.Trim())))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[9].localize(), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(IEChangeClick());
    }

    private IEnumerator IEChangeClick()
    {
        // Phone mode sends PRIVORAPhoneBinding. Any other type sends PRIVORAChangeBinding2Wrapper
        // as step two of a change. Both requests use CMM.current.user.cuid rather than getCuid.
        if (type_ == PRIVORABindingType.Phone) {
            PRIVORAPhoneBinding phoneBinding = new PRIVORAPhoneBinding();
            phoneBinding.cuid = CMM.current.user.cuid;
            phoneBinding.phoneNumber = inputPhoneNum_.text.Trim();
            phoneBinding.smscode = inputVerificationCode_.text.Trim();
            yield return StartCoroutine(phoneBinding.sync());
            if (phoneBinding.hasServerError){
                yield break;
            }
            phoneBinding.syncToMemory();
            CMM.current.ui.showSingletonMessage(desc_[15].localize(), 1.5f);
            phoneBinding = null;
        }
        else {
            PRIVORAChangeBinding2Wrapper privoraChangeBinding2Wrapper = new PRIVORAChangeBinding2Wrapper();
            privoraChangeBinding2Wrapper.cuid = CMM.current.user.cuid;
            privoraChangeBinding2Wrapper.phoneNumber = inputPhoneNum_.text.Trim();
            privoraChangeBinding2Wrapper.smscode = inputVerificationCode_.text.Trim();
            yield return StartCoroutine(privoraChangeBinding2Wrapper.sync());
            if (privoraChangeBinding2Wrapper.hasServerError){
                yield break;
            }
            privoraChangeBinding2Wrapper.syncToMemory();
            CMM.current.ui.showSingletonMessage(desc_[16].localize(), 1.5f);
            privoraChangeBinding2Wrapper = null;
        }
        // Reached only when the chosen request succeeded; a server error exits earlier and leaves
        // the panel open.
        UIDFCExtend.PRIVORAClose(transform, true);
    }


    //账密绑定
    private void BtnBindingClick() {
        // The account must be 1 to 12 trimmed characters, and both passwords at least 6 characters
        // and equal. For example, "abc" with "123456" twice passes, while "12345" stops at the
        // length check.
        if (account_.text.Trim().Length <= 0){
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[12].localize(), 1.5f);
            return;
        }

        if (account_.text.Trim().Length > 12){
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[14].localize(), 1.5f);
            return;
        }

        if (inputPassWord_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[2].localize(), 1.5f);
            return;
        }

        if (inputPassWord_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[3].localize(), 1.5f);
            return;
        }

        if (inputPassWordAgain_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[5].localize(), 1.5f);
            return;
        }

        if (inputPassWordAgain_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[3].localize(), 1.5f);
            return;
        }

        String newPassword = inputPassWord_.text.Trim();
        if (newPassword.Length > 0 && !inputPassWordAgain_.text.Trim().Equals(newPassword))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[4].localize(), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(IEBindingClick());
    }

    private IEnumerator IEBindingClick() {
        PRIVORABindUsernameAndPassword privoraBindUsernameAndPassword = new PRIVORABindUsernameAndPassword();
        privoraBindUsernameAndPassword.cuid = CMM.current.getCuid();
        privoraBindUsernameAndPassword.username = account_.text.Trim();
        // The confirmation field is sent as the password; the equality check makes it the same as
        // inputPassWord_.
        privoraBindUsernameAndPassword.password = inputPassWordAgain_.text.Trim();
        yield return StartCoroutine(privoraBindUsernameAndPassword.sync());
        if (privoraBindUsernameAndPassword.hasServerError){
            yield break;
        }
        privoraBindUsernameAndPassword.syncToMemory();
        // The panel is closed before the success message is shown.
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.ui.showSingletonMessage(desc_[15].localize(), 1.5f);
    }

    /// <summary>
    /// Validates the number like the other phone handlers, then requests a code; the button is
    /// locked only after the server answers.
    /// </summary>
    protected void verificationCodeClick()
    {

        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[0].localize(), 1.5f);
            return;
        }

        if(inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(desc_[1].localize(), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(SendSmscode());

    }

    private IEnumerator SendSmscode()
    {
        PRIVORASendVerificationCodeWrapper privoraSendVerificationCodeWrapper = new PRIVORASendVerificationCodeWrapper();
        privoraSendVerificationCodeWrapper.cuid = CMM.current.getCuid();
        privoraSendVerificationCodeWrapper.phoneNumber = inputPhoneNum_.text.Trim();
        yield return StartCoroutine(privoraSendVerificationCodeWrapper.sync());
        if (privoraSendVerificationCodeWrapper.hasServerError){
            yield break;
        }
        privoraSendVerificationCodeWrapper.syncToMemory();

        // A successful send starts a 60-second lock: the button is darkened and disabled, and
        // CountDown replaces any running countdown with a new one.
        Seconds = 60;
        btnVerificationCode_.image.color = Color.black;
        textVerificationCode_.text = "60s";
        btnVerificationCode_.enabled = false;
        CountDown();

        CMM.current.ui.showSingletonMessage(desc_[8].localize(), 1.5f);
    }

    /// <summary>
    /// Handle of the running countdown, kept so CountDown can stop it first; two live coroutines
    /// would each decrement Seconds.
    /// </summary>
    IEnumerator CountDownTime_;
    void starttime()
    {

        // Resumes a lock that was running when the panel was last disabled. Example: seconds = 45
        // was saved and the panel reopens 10 s later, so timetamp = 10 and Seconds = 35. After 50
        // s timetamp exceeds 45 and Seconds is 0.
        TimeSpan ago = DateTime.Now - DFCGM.current.countDownTime;
        int timetamp = ago.Hours * 3600+ ago.Minutes * 60 + ago.Seconds;
        if (timetamp <= DFCGM.current.seconds)
        {
            Seconds = (int)(DFCGM.current.seconds - timetamp);
            btnVerificationCode_.enabled = false;
            textVerificationCode_.text = Seconds + "s";
            btnVerificationCode_.image.color = Color.black;
        }
        else {
            Seconds = 0;
        }

        // Called in both branches. With Seconds at 0 the loop is skipped and the button is reset
        // to its enabled, white state.
        CountDown();
    }

    void CountDown()
    {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }

    /// <summary>
    /// Remaining lock time in seconds; the countdown only counts while it is between 1 and 60.
    /// </summary>
    int Seconds = 0;
    IEnumerator CountDownTime()
    {
        // Each pass decrements before waiting, so the label lags one second. From 60, "60s" shows
        // for a second, then 59s and on down to 0s, which the reset text replaces at once.
        while (Seconds > 0 && Seconds <= 60)
        {
            Seconds -= 1;
            yield return new WaitForSeconds(1);
            textVerificationCode_.text = Seconds + "s";
        }
        // Also reached for a value above 60, which skips the loop and unlocks the button at once.
        if (Seconds > 60 || Seconds <= 0)
        {
            btnVerificationCode_.image.color = Color.white;
            textVerificationCode_.text = DFCI.Loginlocalize("发送验证码");
            btnVerificationCode_.enabled = true;
        }
        
    }


    /// <summary>
    /// Stores the current time and remaining Seconds so the next starttime can resume the lock,
    /// then opens PRIVORASetBoard. All of this is skipped when DFCGM.IsAlive is false.
    /// </summary>
    private void OnDisable()
    {
        if (DFCGM.IsAlive)
        {
            DFCGM.current.countDownTime = DateTime.Now;
            DFCGM.current.seconds = Seconds;
            CMM.current.ui.showPRIVORAScale<PRIVORASetBoard>("Prefabs/UI/Set/");
        }
    }

}
