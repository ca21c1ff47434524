/*
 * Runs the login panel, which has two views: account and password, or phone number and SMS code.
 * Start wires the buttons and starts two coroutines. loadData fills the fields from saved user
 * data and opens the phone view. LoadAccountData builds the saved-account dropdown lists. The
 * three login coroutines share the busy flag, and each one resets it on every exit. When a saved
 * entry fills a credential field with "******", the login coroutines call VerifyTokenData instead.
 * That method sets accountOK so the caller stops before its normal request. The SMS countdown
 * survives the panel being disabled because OnDisable stores the time and the remaining seconds on
 * CMM.current, and OnEnable reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Random = UnityEngine.Random;
using UniLinq;
public class LoginBox : CCMaskBehaviour
{
    [SerializeField]
    protected Button loginButton_;

    [SerializeField]
    protected Button registerButton_;

    [SerializeField]
    protected InputField userNameText_;

    [SerializeField]
    protected InputField passwordText_;

    [SerializeField]
    protected GameObject areaBoard_;

    /// <summary>
    /// Suffix that OnRegisterClick appends to the guest name while the visible text is still empty;
    /// it grows by one after each call.
    /// </summary>
    private int hitNumber = 0;

    //手机验证码登录

    //快捷,手机，验证码登录
    [SerializeField]
    protected Button FastButton_;


    [SerializeField]
    protected Button PhoneOrAccountButton_;


    //快捷方式切换为验证码登录的切换按钮
    [SerializeField]
    protected Button VerificationButton_;

    [SerializeField]
    protected InputField PhoneText_;


    [SerializeField]
    protected InputField VerificationText_;


    [SerializeField]
    protected Text timeText_;

    //登录按钮，快捷方式和手机号，验证码都是用登录按钮，需要检测当前是哪个状态和输入框是否为空
    [SerializeField]
    protected Button loginPhoneButton_;

    [SerializeField]
    protected Button restPwdButton_;



    //微信登录按钮
    [SerializeField]
    protected Button WeChatButton_;

    bool PhoneOrAccount = false;//true为账号密码登录，false为手机号验证码登录

    [SerializeField]
    protected GameObject AccountPassword;//账号密码显示的对象

    [SerializeField]
    protected GameObject PhoneVerification; //手机验证码显示的对象

    /// <summary>
    /// Index 0 is shown while the phone view is active and index 1 while the account view is
    /// active, so the array needs at least two entries.
    /// </summary>
    [SerializeField]
    protected Sprite[] sprite;//快捷登录多个按钮的Image图片




    [SerializeField]
    protected Button AccountListBtn;

    [SerializeField]
    protected GameObject AccountListBoard;

    [SerializeField]
    protected Transform AccountListContent;

    [SerializeField]
    protected Button PhoneListBtn;

    [SerializeField]
    protected GameObject PhoneListBoard;

    [SerializeField]
    protected Transform PhoneListContent;
    //账号密码---------------------------
    //手机号和验证码的账号密码---------------------------


    CMUserDiskData userDD;

    /// <summary>
    /// Set by VerifyTokenData once a saved token has been checked, whether or not the check passed.
    /// Both login coroutines read it, reset it to false and stop, so a placeholder password is
    /// never sent as a real one.
    /// </summary>
    bool accountOK;

    //用户协议按钮
    [SerializeField]
    protected Button pactUserButton_;
    //隐私协议按钮
    [SerializeField]
    protected Button pactPrivacyButton_;

    [SerializeField]
    public Toggle pactToggle_;

    [SerializeField]
    protected GameObject tipText_;


    /// <summary>
    /// True when CMM.current reports debug state; it keeps the WeChat button hidden, because Update
    /// only re-shows the button when this is false.
    /// </summary>
    bool isAppleReview = false;
    /// <summary>
    /// Guards loginClick, FastClick and loginPhoneClick, so a second click during a request does
    /// nothing; every exit path of those coroutines sets it back to false.
    /// </summary>
    bool busy = false;
    /// <summary>
    /// Separate guard for SendSmscode, so requesting a code never blocks a login and a login never
    /// blocks a code request.
    /// </summary>
    bool loging = false;
    void Start()
    {
        loginButton_.onClick.AddListener(loginClick);
        registerButton_.onClick.AddListener(registerClick);
        restPwdButton_.onClick.AddListener(restPwdClick);

        FastButton_.onClick.AddListener(FastClick);
        VerificationButton_.onClick.AddListener(VerificationClick);

        PhoneOrAccountButton_.onClick.AddListener(PhoneOrAccountClick);
        loginPhoneButton_.onClick.AddListener(loginPhoneClick);

        WeChatButton_.onClick.AddListener(WechatLoginClick);
        if (CMM.current.getDebugState())
        {
            isAppleReview = true;
            WeChatButton_.gameObject.SetActive(false);
        }
        else
        {
            isAppleReview = false;
        }
        AccountListBtn.onClick.AddListener(AccountListClick);
        PhoneListBtn.onClick.AddListener(PhoneListClick);
        StartCoroutine(loadData());
        StartCoroutine(LoadAccountData());


        pactUserButton_.onClick.AddListener(pactUserClick);
        pactPrivacyButton_.onClick.AddListener(pactPricaryClick);
        // Restores the agreement toggle: a saved pactUser of 1 turns it on, and a missing
        // CMOtherData file leaves it off. The tip is visible exactly when the toggle is off.
        var oDD = CMDiskDataFactory.createFromDisk<CMOtherData>("CMOtherData");
        if (oDD == null)
        {
            pactToggle_.isOn = false;
        }
        else
        {
            pactToggle_.isOn = oDD.pactUser == 1 ? true : false;
        }
        tipText_.gameObject.SetActive(pactToggle_.isOn == false);
        // Every change is written back to disk through OnValueChanged, so the next Start sees the
        // same state.
        pactToggle_.onValueChanged.AddListener((isOn) =>
        {
            OnValueChanged(isOn, tipText_);
        });
    }

    void Update()
    {
        // Polled every frame; it can only turn the WeChat button on, never off.
        if (!isAppleReview && CCSDKManager.current.getIosWechatUninstalled())
        {//是否隐藏微信按钮，未安装微信时显示微信按钮
            if (!WeChatButton_.gameObject.activeSelf)
                WeChatButton_.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// When isSwitch is set, each remembered field gets the "******" placeholder as its secret. The
    /// login coroutines treat that placeholder as "verify the stored token" instead of sending it.
    /// </summary>
    IEnumerator loadData()
    {
        userDD = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
        if (userDD != null)
        {
            if (!String.IsNullOrEmpty(userDD.uname))
            {
                userNameText_.text = userDD.uname;

                if (CMM.current.isSwitch)
                {
                    passwordText_.text = "******";

                }
            }
            if (!String.IsNullOrEmpty(userDD.phoneNumber))
            {
                PhoneText_.text = userDD.phoneNumber;

                if (CMM.current.isSwitch)
                {
                    VerificationText_.text = "******";

                }
            }
        }

        CMM.current.clearDelayTypes();
        // Setting true and then toggling flips it to false, so the panel always opens on the phone
        // view. It also closes both dropdowns.
        PhoneOrAccount = true;
        PhoneOrAccountClick();

        yield return new WaitForEndOfFrame();

    }

    protected void loginClick()
    {
        StartCoroutine(OnLoginClick());
    }

    /// <summary>
    /// Order of checks: busy guard, empty user name, placeholder token path, accountOK exit, empty
    /// password. Only after these does it call CMM.current.login and read the result from
    /// channelNewData.
    /// </summary>
    protected IEnumerator OnLoginClick()
    {
        if (busy)
        {
            yield break;
        }
        busy = true;
        if (userNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("用户名为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            busy = false;
            yield break;
        }
        // Only the exact placeholder triggers token verification. If no saved login data exists,
        // accountOK stays false and the flow continues to the password checks.
        if (passwordText_.text.Trim() == "******")
        {//当用户名没有被修改且密码也等于自动录入的公共密码时，其他数据会在服务器验证用户名进行存储
            yield return StartCoroutine(VerifyTokenData(CMLoginType.Account, userNameText_.text.Trim()));
            busy = false;
        }

        if (accountOK)
        {
            accountOK = false;
            busy = false;
            yield break;
        }
        if (passwordText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("密码为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            busy = false;
            yield break;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Short pause after the click sound before the request starts; busy is already set, so
        // repeated clicks are ignored meanwhile.
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(CMM.current.login(userNameText_.text.Trim(), passwordText_.text.Trim()));
        // CMM.current.login reports its outcome through channelNewData.errorCode; any nonzero
        // value ends the flow with only a log line.
        if (CMM.current.channelNewData.errorCode != 0)
        {
            Debug.Log(string.Format("LogonController::login CMM.current.channelData.errorCode: {0}", CMM.current.channelNewData.errorCode));
            busy = false;
            yield break;
        }
        else
        {
            // A zero error code opens the notice board as the next step after login.
            CMM.current.ui.showPRIVORAScale<LoginGameNoticeBoard>("Prefabs/UI/DynamicReading/");
            busy = false;
        }
        busy = false;

    }

    /// <summary>
    /// Register and reset-password open the same board; the LoadData flag is false for registering
    /// and true for resetting the password.
    /// </summary>
    protected void registerClick()
    {
        CMM.current.ui.show<AccountRegisterBoard>("Prefabs/UI/DynamicReading/").LoadData(false);
    }
    protected void restPwdClick()
    {
        CMM.current.ui.show<AccountRegisterBoard>("Prefabs/UI/DynamicReading/").LoadData(true);

    }
    /// <summary>
    /// Builds a guest name from the current tick count. The loop waits a frame at a time until the
    /// field's text component actually shows text, and appends hitNumber on each pass.
    /// </summary>
    protected IEnumerator OnRegisterClick()
    {
        string userName = "guest_" + DateTime.Now.Ticks.ToString();
        userNameText_.text = userName;
        while (userNameText_.textComponent.text == "")
        {
            userNameText_.text = userName + hitNumber.ToString();
            yield return new WaitForEndOfFrame();
        }
        hitNumber++;
        yield break;
    }

    private void FastClick()
    {
        StartCoroutine(IEFastClick());
    }
    /// <summary>
    /// Visitor login keyed by the device identifier. The result is read from channelVisterData;
    /// zero opens the notice board, and anything else is only logged.
    /// </summary>
    private IEnumerator IEFastClick()
    {
        if (busy)
        {
            yield break;
        }
        busy = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        string uuid = CMM.current.deviceUniqueIdentifier;
        yield return StartCoroutine(CMM.current.loginVister(uuid));
        if (CMM.current.channelVisterData.errorCode != 0)
        {
            Debug.Log(string.Format("LogonController::login CMM.current.channelVisterData.errorCode: {0}", CMM.current.channelVisterData.errorCode));
            busy = false;
            yield break;
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<LoginGameNoticeBoard>("Prefabs/UI/DynamicReading/");
            busy = false;
        }
    }

    /// <summary>
    /// Flips between the two views and sets the button label, colour and sprite for the view being
    /// left to. isSwitch is cleared when the opened view does not match the last loginType. For
    /// example, if the last login was by phone and the user opens the account view, the placeholder
    /// flow is turned off.
    /// </summary>
    private void PhoneOrAccountClick()
    {
        if (PhoneOrAccount == false)
        {
            PhoneOrAccount = true;

            PhoneOrAccountButton_.gameObject.GetComponentInChildren<Text>().text = "手机登录".Loginlocalize();
            PhoneOrAccountButton_.gameObject.GetComponentInChildren<Text>().color = new Color(42.0f / 255f, 255.0f / 255f, 201.0f / 255f, 1);
            PhoneOrAccountButton_.image.sprite = sprite[1];
            if (CMM.current.loginType == CMLoginType.Phone)
            {
                CMM.current.isSwitch = false;
            }
        }
        else
        {
            PhoneOrAccount = false;
            PhoneOrAccountButton_.gameObject.GetComponentInChildren<Text>().text = "账号登录".Loginlocalize();
            PhoneOrAccountButton_.gameObject.GetComponentInChildren<Text>().color = new Color(19.0f / 255f, 20.0f / 255f, 73.0f / 255f, 1);
            PhoneOrAccountButton_.image.sprite = sprite[0];
            if (CMM.current.loginType == CMLoginType.Account)
            {
                CMM.current.isSwitch = false;
            }
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        AccountPassword.gameObject.SetActive(PhoneOrAccount);//账号密码显示与否
        PhoneVerification.gameObject.SetActive(!PhoneOrAccount);//手机验证码显示与否

        // Any open dropdown is closed and its arrow is rotated back, so a list from the hidden
        // view never stays on screen.
        AccountListBoard.gameObject.SetActive(false);
        PhoneListBoard.gameObject.SetActive(false);
        PhoneListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        AccountListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }


    //手机登录
    private void loginPhoneClick()
    {
        StartCoroutine(IEloginPhoneClick());
    }

    /// <summary>
    /// Order of checks: busy guard, empty phone, short phone, placeholder token path, accountOK
    /// exit, empty code, wrong code, agreement unchecked. The request is sent only after all of
    /// them pass.
    /// </summary>
    protected IEnumerator IEloginPhoneClick()
    {
        if (busy)
        {
            yield break;
        }
        busy = true;

        if (PhoneText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", l.localize(string.Format("手机号为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            busy = false;
            yield break;
        }

        // Numbers shorter than 11 characters are rejected here; longer ones pass this check,
        // unlike VerificationClick, which needs exactly 11.
        if (PhoneText_.text.Trim().Length < 11)
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("手机号为11位!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            busy = false;
            yield break;
        }
        // Same placeholder rule as the account flow, but the stored token is looked up by phone
        // number.
        if (VerificationText_.text.Trim() == "******")
        {//当用户名没有被修改且密码也等于自动录入的公共密码时，其他数据会在服务器验证用户名进行存储
            yield return StartCoroutine(VerifyTokenData(CMLoginType.Phone, PhoneText_.text.Trim()));
            busy = false;
        }

        if (accountOK)
        {
            accountOK = false;
            busy = false;
            yield break;
        }
        if (VerificationText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("验证码为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            busy = false;
            yield break;
        }

        // The code is compared locally only after SendSmscode has stored smscodeData this session;
        // without a requested code, the entered value goes straight to the server.
        if (CMM.current.smscodeData != null && !CMM.current.smscodeData.smscode.Equals(VerificationText_.text.Trim()))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", l.localize("验证码有误！"), 1.5f);
            busy = false;
            yield break;
        }

        // Login stays blocked until the agreement toggle is on. The tip is forced visible here
        // even though the toggle listener also controls it.
        if (!pactToggle_.isOn)
        {
            tipText_.SetActive(true);
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage("请选择用户协议和隐私政策！".Loginlocalize(), 1.5f);
            busy = false;
            yield break;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        yield return new WaitForSeconds(0.2f);


        busy = true;
        // The result is read from channelPhoneData; zero opens the notice board, and any other
        // value is only logged.
        yield return StartCoroutine(CMM.current.loginPhone(PhoneText_.text.Trim(), VerificationText_.text.Trim()));

        if (CMM.current.channelPhoneData.errorCode != 0)
        {
            Debug.Log(string.Format("LogonController::login  CMM.current.channelPhoneData.errorCode: {0}", CMM.current.channelPhoneData.errorCode));
            busy = false;
            yield break;
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<LoginGameNoticeBoard>("Prefabs/UI/DynamicReading/");
            busy = false;
        }
        busy = false;

    }

    /***
   *
   * 发送验证码
   * **/

    private void VerificationClick()
    {
        // Empty input gets the empty-number message, any length other than 11 gets the
        // invalid-number message, and only an 11-character number sends a code.
        if (PhoneText_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("手机号为空！")), 1.5f);
        }
        else if (PhoneText_.text.Trim().Length != 11)
        {
            CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format("" + l.localize("手机号输入有误！")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");

            StartCoroutine(SendSmscode(PhoneText_.text.Trim()));
        }
    }

    /// <summary>
    /// Stores smscodeData on CMM.current before syncing, so IEloginPhoneClick can compare against
    /// it. A server error clears loging and skips the countdown; success greys out the button and
    /// starts a 60-second countdown.
    /// </summary>
    public IEnumerator SendSmscode(string phoneNumber)
    {
        if (loging)
        {
            yield break;
        }
        loging = true;
        CMSmscodeData smscodeData = new CMSmscodeData();
        smscodeData.phoneNumber = phoneNumber;
        smscodeData.tdid2 = CMM.current.getIOSFCUUID();
        CMM.current.smscodeData = smscodeData;

        yield return StartCoroutine(smscodeData.sync());
        if (smscodeData.hasServerError)
        {
            loging = false;
            yield break;
        }
        CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", "发送验证码成功！".Loginlocalize(), 1.5f);

        loging = false;
        Seconds = 60;
        VerificationButton_.image.color = Color.black;

        VerificationButton_.enabled = false;
        timeText_.text = 60 + "s"; ;
        CountDown();
    }

    /// <summary>
    /// Resumes any countdown left running when the panel was last disabled; if none is left, it
    /// just restores the send button.
    /// </summary>
    private void OnEnable()
    {
        starttime();
    }

    private void starttime()
    {
        // Elapsed seconds since OnDisable saved the state. For example, 45 seconds saved and 20
        // seconds elapsed gives 20 ≤ 45, so the countdown resumes at 25. More than 45 seconds
        // elapsed sets Seconds to 0, and CountDown then re-enables the button immediately.
        TimeSpan timeDifference = DateTime.Now - CMM.current.countDownTime;
        int intval = timeDifference.Hours * 3600 + timeDifference.Minutes * 60 + timeDifference.Seconds;
        if (intval <= CMM.current.seconds)
        {
            Seconds = CMM.current.seconds - intval;
            VerificationButton_.enabled = false;
            timeText_.text = Seconds + "s";
            VerificationButton_.image.color = Color.black;
        }
        else
        {
            Seconds = 0;
        }
        CountDown();
    }

    /// <summary>
    /// Handle to the running countdown, kept so CountDown can stop it before starting a new one.
    /// </summary>
    private IEnumerator CountDownTime_;
    private int Seconds = 0;
    /// <summary>
    /// Stops any running countdown first, so two coroutines never decrement Seconds together.
    /// </summary>
    private void CountDown()
    {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }
    /// <summary>
    /// Decrements before waiting, so starting at 60 the label reads 59 after one second and 0 after
    /// sixty. The loop runs only while Seconds is between 1 and 60, and the text and button are
    /// restored once it leaves that range.
    /// </summary>
    IEnumerator CountDownTime()
    {
        while (Seconds > 0 && Seconds <= 60)
        {
            Seconds--;
            yield return new WaitForSeconds(1f);
            timeText_.text = Seconds + "s";
            timeText_.color = Color.white;
        }
        if (Seconds > 60 || Seconds <= 0)
        {
            VerificationButton_.image.color = Color.white;
            timeText_.text = "发送验证码".Loginlocalize();
            timeText_.color = Color.black;
            VerificationButton_.enabled = true;
        }
    }

    /// <summary>
    /// Saves the disable time and the remaining seconds on CMM.current for starttime to use on the
    /// next enable.
    /// </summary>
    private void OnDisable()
    {
        CMM.current.countDownTime = DateTime.Now;
        CMM.current.seconds = Seconds;
    }
    //----------------------验证码结束--------------------

    //---------------------账号密码开始-------------------
    public void SetAccountInfo(string name, string pwd)
    {
        userNameText_.text = name;
        passwordText_.text = pwd;
    }

    /// <summary>
    /// Passing "******" as the code makes the next phone login go through token verification
    /// instead of code checks.
    /// </summary>
    public void SetPhoneInfo(string phone, string pwd)
    {
        PhoneText_.text = phone;
        VerificationText_.text = pwd;
    }

    /// <summary>
    /// Toggles the dropdown; the arrow button is turned 180 degrees while the list is open and
    /// reset when it closes.
    /// </summary>
    public void AccountListClick()
    {
        if (AccountListBoard.activeSelf)
        {
            AccountListBoard.gameObject.SetActive(false);
            AccountListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else
        {
            AccountListBoard.gameObject.SetActive(true);
            AccountListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public void PhoneListClick()
    {
        if (PhoneListBoard.activeSelf)
        {
            PhoneListBoard.gameObject.SetActive(false);
            PhoneListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        }
        else
        {
            PhoneListBoard.gameObject.SetActive(true);
            PhoneListBtn.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Both dropdown buttons stay disabled unless at least one saved entry of their type exists.
    /// Entries are sorted newest first by time and added one row per frame into the matching list.
    /// </summary>
    IEnumerator LoadAccountData()
    {

        AccountListBtn.enabled = false;
        PhoneListBtn.enabled = false;
        var data = CMDiskDataFactory.createFromDisk<CMUserDiskLoginData>("CMUserDiskLoginData");
        if (data != null && data.loginData != null)
        {
            var listArray = data.loginData.OrderByDescending(a => a.time).ToArray();
            for (int i = 0; i < listArray.Length; i++)
            {
                if (listArray[i].type == CMLoginType.Account)
                {
                    CMM.current.ui.show<LoginBoxName>("Prefabs/UI/DynamicReading/", AccountListContent).load(listArray[i].name, CMLoginType.Account);
                    AccountListBtn.enabled = true;
                }
                else if (listArray[i].type == CMLoginType.Phone)
                {
                    CMM.current.ui.show<LoginBoxName>("Prefabs/UI/DynamicReading/", PhoneListContent).load(listArray[i].phoneNumber, CMLoginType.Phone);
                    PhoneListBtn.enabled = true;
                }
                yield return new WaitForEndOfFrame();
            }
            listArray = null;
        }
    }

    /// <summary>
    /// Scans every saved entry without stopping, so the last one matching the account by name or
    /// phone number is used. Its token is checked along with the device identifiers, and any text
    /// from the server is shown in a confirm board.
    /// </summary>
    IEnumerator VerifyTokenData(CMLoginType type, string account)
    {
        //获取是否有缓存数据
        var data = CMDiskDataFactory.createFromDisk<CMUserDiskLoginData>("CMUserDiskLoginData");
        CMLoginData loginData = new CMLoginData();
        if (data != null && data.loginData != null)
        {
            //获取点击按钮的登陆数据
            for (int i = 0; i < data.loginData.Length; i++)
            {
                if (data.loginData[i].type == CMLoginType.Account && data.loginData[i].name.Equals(account))
                {
                    loginData = data.loginData[i];
                }
                else if (data.loginData[i].type == CMLoginType.Phone && data.loginData[i].phoneNumber.Equals(account))
                {
                    loginData = data.loginData[i];
                }
            }
            if (loginData == null)
            {
                yield break;
            }
            CMVerifyToken verifyToken = new CMVerifyToken();
            verifyToken.token = loginData.tk;
            verifyToken.userIMEI = CMM.current.deviceUniqueIdentifier;
            verifyToken.tdid2 = CMM.current.getIOSFCUUID();
            yield return StartCoroutine(verifyToken.sync());

            //发送token验证请求
            if (verifyToken.text != "" && verifyToken.text != null)
            {
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", verifyToken.text, "");
            }
            // A resultCode other than 1 clears the secret field of the matching view, so the next
            // click needs a real password or code.
            if (verifyToken.resultCode != 1)
            {
                if (loginData.type == CMLoginType.Account)
                {
                    CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", "信息已失效，请重新输入", 1.5f);
                    passwordText_.text = "";
                }
                else
                {
                    CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", "信息已失效，请重新验证", 1.5f);
                    VerificationText_.text = "";
                }

            }
            else
            {
                // On success the saved names and type become the current login data, and the flag
                // for entering server selection is set.
                CMUserDiskData userDiskData = new CMUserDiskData();
                userDiskData.uname = loginData.name;
                userDiskData.phoneNumber = loginData.phoneNumber;
                userDiskData.type = loginData.type;
                CMM.current.SetLoginData(userDiskData, verifyToken.cuid, "");
                CMM.current.isEnterSelectServer = true;
            }

            // Set whether the check passed or failed, so the calling login coroutine stops in
            // either case.
            accountOK = true;
            verifyToken = null;
        }
    }

    private void WechatLoginClick()
    {
    }
    protected void pactUserClick()
    {
        CMM.current.ui.show<GamePactBoard>().NewOrOldUser(true);
    }
    protected void pactPricaryClick()
    {
        CMM.current.ui.show<GamePactPrivacyBoard>().NewOrOldUser(true);
    }
    /// <summary>
    /// The sender is shown while the toggle is off. The choice is saved as pactUser 1 or 0, and a
    /// new CMOtherData is created when none is saved yet; Start reads this value on the next
    /// launch.
    /// </summary>
    protected void OnValueChanged(bool ison, GameObject sender)
    {
        sender.SetActive(!pactToggle_.isOn);
        var oDD = CMDiskDataFactory.createFromDisk<CMOtherData>("CMOtherData");
        if (oDD == null)
        {
            oDD = new CMOtherData();
        }
        oDD.pactUser = ison ? 1 : 0;
        oDD.save();
    }
}
