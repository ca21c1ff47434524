using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class AccountRegisterBoard : CCMaskBehaviour
{
    [SerializeField] protected Button btnVerificationCode_;
    [SerializeField] protected Text textVerificationCode_;
    [SerializeField] protected Text title_;
    [SerializeField] protected GameObject titleBg_;
    [SerializeField] protected Button btnRegister_;
    [SerializeField] protected Button btnChange_;
    [SerializeField] protected InputField inputPhoneNum_;
    [SerializeField] protected InputField inputPassWord_;
    [SerializeField] protected InputField inputPassWordAgain_;
    [SerializeField] protected InputField inputVerificationCode_;
    [SerializeField] protected InputField account_;
    [SerializeField] protected GameObject PhoneBorad_;
    [SerializeField] protected GameObject AccountBorad_;
    [SerializeField] protected string[]  desc_;
    [SerializeField] protected Button pactButton_;
    [SerializeField] public Toggle pactToggle_;
    [SerializeField] protected GameObject tipText_;
    [SerializeField] protected Button btnClose_;

    public GameObject bg_;
    public GameObject bgShenHe_;

    private bool loging = false;
    // Use this for initialization
    private void Awake()
    {
        if (CMM.current.getDebugState())
        {
            bg_.SetActive(false);
            bgShenHe_.SetActive(true);
        }
    }
    void Start()
    {
        btnVerificationCode_.onClick.AddListener(verificationCodeClick);
        btnRegister_.onClick.AddListener(RegisterClick);
        btnChange_.onClick.AddListener(ChangeClick);
        pactButton_.onClick.AddListener(pactClick);
        btnClose_.onClick.AddListener(closeClick);
        pactToggle_.isOn = true;
        pactToggle_.onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, tipText_); });
        starttime();
    }
    public void LoadData(bool inPhone=false)
    {
        if (inPhone)
        {
            PhoneBorad_.gameObject.SetActive(true);
            AccountBorad_.transform.localPosition = new Vector3(0, -60, 0);
            title_.text = desc_[11];
            titleBg_.SetActive(false);
            btnRegister_.gameObject.SetActive(false);
            pactButton_.gameObject.SetActive(false);
            pactToggle_.gameObject.SetActive(false);
        }
        else
        {
            PhoneBorad_.gameObject.SetActive(false);
            title_.text = desc_[10];
            titleBg_.SetActive(true);
            pactButton_.gameObject.SetActive(true);
            pactToggle_.gameObject.SetActive(true);
        }
    }
    void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        DestroyImmediate(this.gameObject);
    }
    protected void pactClick()
    {
        CMM.current.ui.show<GamePactBoard>().NewOrOldUser(true);
    }
    protected void OnValueChanged(bool ison, GameObject sender)
    {
        sender.SetActive(!pactToggle_.isOn);
    }
    void ChangeClick()
    {
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[0]), 1.5f);
            return;
        }
        else if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[1]), 1.5f);
            return;
        }
        else if (inputVerificationCode_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[6]), 1.5f);
            return;
        }
        else if (CMM.current.smscodeData != null&&!CMM.current.smscodeData.smscode.Equals(inputVerificationCode_.text.Trim()))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[9]), 1.5f);
            return;
        }
        else if (account_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[12]), 1.5f);
            return;
        }
        else if (!DFCGM.current.isDigitOrLetter(account_.text.Trim(), 6, 12))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[14]), 1.5f);
            return;
        }
        else if (inputPassWord_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[2]), 1.5f);
            return;
        }
        else if (inputPassWord_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[3]), 1.5f);
            return;
        }
        else if (inputPassWordAgain_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[5]), 1.5f);
            return;
        }
        else if (inputPassWordAgain_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[3]), 1.5f);
            return;
        }
        else
        {
            string passWord = inputPassWord_.text.Trim();
            if (passWord.Length > 0 && !inputPassWordAgain_.text.Trim().Equals(passWord))
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[4]), 1.5f);
                return;
            }
            else
            {
                CMM.current.playSoundEffect("Audio/hitButton");
                StartCoroutine(IEChangeClick());
            }
        }
    }
    IEnumerator IEChangeClick()
    {
        if (loging)
        {
            yield break;
        }
        CMPomeloManager.current.ConnectGate(CMM.current.accountServer.host, CMM.current.accountServer.port);
        float time = 0;
        while (!CMM.current.getConnectGateState())
        {
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        loging = true;
        var resetPasswrod = new CMResetPasswrod();
        resetPasswrod.username = account_.text.Trim();
        resetPasswrod.password = inputPassWord_.text.Trim();
        resetPasswrod.phoneNumber = inputPhoneNum_.text.Trim();
        resetPasswrod.smscode = inputVerificationCode_.text.Trim();
        resetPasswrod.channelId = CMM.current.gameConfig.channelId;
        resetPasswrod.tdid2 = CMM.current.getIOSFCUUID();

        yield return StartCoroutine(resetPasswrod.sync());
        if (resetPasswrod.hasServerError)
        {
            loging = false;
            yield break;
        }
        CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize("重置成功！"), 1.5f);
        transform.parent.GetComponentInChildren<LoginBox>(true).SetAccountInfo(account_.text.Trim(), inputPassWord_.text.Trim());
        loging = false;
        UIExtend.CCClose(transform);
    }
    void RegisterClick()
    {
        if (!pactToggle_.isOn)
        {
            tipText_.SetActive(true);
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[13]), 1.5f);
            return;
        }
        else if (account_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[12]), 1.5f);
            return;
        }
        else if (!DFCGM.current.isDigitOrLetter(account_.text.Trim(), 6, 12))
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[14]), 1.5f);
            return;
        }
        else if (inputPassWord_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[2]), 1.5f);
            return;
        }
        else if (inputPassWord_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[3]), 1.5f);
            return;
        }
        else if (inputPassWordAgain_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[5]), 1.5f);
            return;
        }
        else if (inputPassWordAgain_.text.Trim().Length < 6)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[3]), 1.5f);
            return;
        }
        else
        {
            string passWord = inputPassWord_.text.Trim();
            if (passWord.Length > 0 && !inputPassWordAgain_.text.Trim().Equals(passWord))
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[4]), 1.5f);
                return;
            }
            else
            {
                StartCoroutine(registerAccount());
                CMM.current.playSoundEffect("Audio/hitButton");
            }
        }
    }
    public IEnumerator registerAccount()
    {
        if (loging)
        {
            yield break;
        }
        CMPomeloManager.current.ConnectGate(CMM.current.accountServer.host, CMM.current.accountServer.port);
        float time = 0;
        while (! CMM.current.getConnectGateState())
        {
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        loging = true;
        var registerAccount = new CMRegisterAccount();
        registerAccount.username = account_.text.Trim();
        registerAccount.password = inputPassWord_.text.Trim();
        registerAccount.channelId = CMM.current.gameConfig.channelId;
        registerAccount.tdid2 = CMM.current.getIOSFCUUID();

        yield return StartCoroutine(registerAccount.sync());
        if (registerAccount.hasServerError)
        {
            loging = false;
            yield break;
        }
        var userAgreement = new CMUserAgreement();
        userAgreement.channelId = CMM.current.gameConfig.channelId;
        userAgreement.cuid = registerAccount.cuid;
        userAgreement.isSign = 1;
        yield return StartCoroutine(userAgreement.sync());
        if (userAgreement.hasServerError)
        {
            loging = false;
            yield break;
        }
        CMM.current.realNameCertify = false;
        CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize("注册成功！"), 1.5f);
        transform.parent.GetComponentInChildren<LoginBox>(true).SetAccountInfo(account_.text.Trim(), inputPassWord_.text.Trim());
        loging = false;
        string openId = string.Format("{0}_{1}", CMM.current.gameConfig.channelId, registerAccount.cuid);
        TalkingDataAdTracking.OnRegister(openId);
        CMM.current.submitASARegister(openId);
        if (!CMM.current.getDebugState())
        {
            CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/").loaded(userAgreement.cuid, CMM.current.gameConfig.channelId);
        }
        UIExtend.CCClose(transform);
    }
    protected void verificationCodeClick()
    {
        if (inputPhoneNum_.text.Trim().Length <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[0]), 1.5f);
            return;
        }
        else if (inputPhoneNum_.text.Trim().Length < 11)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize(desc_[1]), 1.5f);
            return;
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            StartCoroutine(SendSmscode(inputPhoneNum_.text.Trim()));
        }
    }
    public IEnumerator SendSmscode(string phoneNumber)
    {
        if (loging)
        {
            yield break;
        }
        loging = true;
        var smscodeData = new CMSmscodeData();
        smscodeData.phoneNumber = phoneNumber;
        smscodeData.tdid2 = CMM.current.getIOSFCUUID();
        CMM.current.smscodeData = smscodeData;
        yield return StartCoroutine(smscodeData.sync());
        if (smscodeData.hasServerError)
        {
            loging = false;
            yield break;
        }
        CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize("发送验证码成功！"), 1.5f);
        loging = false;
        Seconds = 60;
        textVerificationCode_.text = "60s";
        btnVerificationCode_.image.color = Color.black;
        btnVerificationCode_.enabled = false;
        CountDown();
    }
    IEnumerator CountDownTime_;
    int Seconds;
    void starttime()
    {
        TimeSpan ts = DateTime.Now-CMM.current.countDownTime;
        int time=ts.Hours*3600+ts.Minutes*60+ts.Seconds;
        if (time <= CMM.current.seconds)
        {
            Seconds = CMM.current.seconds- time;
            btnVerificationCode_.enabled = false;
            textVerificationCode_.text = Seconds + "s";
            btnVerificationCode_.image.color = Color.black;
        }
        else
        {
            Seconds = 0;
        }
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
    IEnumerator CountDownTime()
    {
        while (Seconds > 0 && Seconds <= 60)
        {
            Seconds -= 1;
            yield return new WaitForSeconds(1);
            textVerificationCode_.text = Seconds + "s";
        }
        if (Seconds > 60 || Seconds <= 0)
        {
            btnVerificationCode_.image.color = Color.white;
            textVerificationCode_.text = DFCI.Loginlocalize("发送验证码");
            btnVerificationCode_.enabled = true;
        }
    }

    void OnDisable()
    {
        CMM.current.countDownTime = DateTime.Now;
        CMM.current.seconds = Seconds;
    }
}
