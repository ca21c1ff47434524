/*
 * Collects an 18-character ID and a name, then, while a request is active, polls a real-name
 * certification service from Update about every three seconds. Verification screens the input and
 * calls doClick, which arms the polling; resetClick disarms it and hides the mask. realNameCertify
 * builds each request from the typed fields plus the uid and channel passed to loaded, and the
 * isExe flag keeps only one request in flight. Polling stops on a server error, on an error flag
 * raised through CMM.current, or after the sixth request; a result of isWait 0 closes the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 身份验证
/// </summary>
public class PRIVORAIdentityBindingBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text output;

    [SerializeField]
    protected InputField idText_;

    [SerializeField]
    protected InputField nameText_;

    [SerializeField]
    protected Button btnBind_;


    [SerializeField]
    protected Button btnClose_;

    /// <summary>
    /// 弹窗语言
    /// </summary>
    [SerializeField]
    protected string[] desc_;

    private string ID;

    public GameObject MaskImg_;

    public GameObject bg_;
    public GameObject bgShenHe_;

    private bool startRequest;
    private bool isExe;

    void Awake()
    {
        // In debug state the alternate background replaces the normal one, and nothing else
        // changes.
        if (CMM.current.getDebugState())
        {
            bg_.SetActive(false);
            bgShenHe_.SetActive(true);
        }
    }

    void Start()
    {
        btnBind_.onClick.AddListener(Verification);
        btnClose_.onClick.AddListener(Close);
        // The board starts disarmed: this clears the shared error flag and hides the mask.
        resetClick();
    }

    void Close()
    {
        CMM.current.playSoundEffect("Audio/closeBoard");
        // Once certification has succeeded the board is destroyed at once; otherwise closing it
        // also sets isLoginBox and closes any LoginGameNoticeBoard found under the UI root.
        if (CMM.current.realNameCertify)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            UIDFCExtend.PRIVORAClose(transform, true);
            CMM.current.isLoginBox = true;
            LoginGameNoticeBoard loadBoard = CMM.current.ui.GetComponentInChildren<LoginGameNoticeBoard>();
            if (loadBoard!=null)
            {
                UIDFCExtend.PRIVORAClose(loadBoard.transform, true);
            }
        }
    }

    void Verification()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        ID = idText_.text.ToString();
        // Any length other than exactly 18 shows desc_[1]; the characters themselves are not
        // checked here.
        if (ID.Length < 18 || ID.Length > 18) {
			tipMessage(desc_[1]);
		}
        else
        {
            // Trim makes a name of only spaces count as empty, so "   " shows desc_[5], while " A
            // " has length 3 and passes.
            if (nameText_.text.Trim().Equals(""))
            {
                tipMessage(desc_[5]);
            }
            else {
                if (ID.Length == 18 && (nameText_.text.Length > 1))
                {
                    doClick();
                } else
                {
                    // With the ID already 18 long, only a name of exactly one character reaches
                    // here, so desc_[5] is shown.
                    if (ID.Length < 18)
                    {
                        tipMessage(desc_[1]);
                    } else if ((nameText_.text.Length <= 1))
                    {
                        tipMessage(desc_[5]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Seconds since the last poll; starting at 3 makes the first poll fire on the first Update
    /// after doClick.
    /// </summary>
    private float detal = 3f;

    void Update()
    {
        // While armed, a poll starts whenever 3 seconds have accumulated, so at 60 fps the second
        // poll starts about 180 frames after the first; if a request is still running,
        // realNameCertify returns at once and that tick is lost.
        if (startRequest) {
            if (detal >= 3f) {
                StartCoroutine(realNameCertify());
                detal = 0f;
            }
            detal += Time.deltaTime;
        }

        // Setting this flag on CMM.current stops polling from outside the board, and resetClick
        // clears it again.
        if (CMM.current.realNameCertifyError) {
            resetClick();
        }
    }

    private void doClick()
    {
        startRequest = true;
	    CMM.current.realNameCertifyError = false;
        MaskImg_.SetActive(true);
        // count and detal are reset so each new submission gets a fresh run of attempts and polls
        // immediately.
        count = 0;
        detal = 3f;
    }

    private void resetClick() {
        startRequest = false;
        CMM.current.realNameCertifyError = false;
        MaskImg_.SetActive(false);
    }

    private void Judge(int allNum, string LastNum) {
        int y = allNum % 11;
         int b;
        bool a = int.TryParse(LastNum,out b);
 
        if (y == 0)
        {
            if (a && (b == 1))
            {
                StartCoroutine(realNameCertify());
            } else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 1)
        {
            if (a && (b == 0))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 2)
        {
            Debug.Log("最后一位数是X");
            if (LastNum != "x" && LastNum != "X")
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
            else
            {
                StartCoroutine(realNameCertify());
            }
        }
        if (y == 3)
        {
            if (a && (b == 9))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 4)
        {
            if (a && (b == 8))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 5)
        {
            if (a && (b == 7))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 6)
        {
            if (a && (b == 6))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 7)
        {
            if (a && (b == 5))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 8)
        {
            if (a && (b == 4))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 9)
        {
            if (a && (b == 3))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (y == 10)
        {
            if (a && (b == 2))
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
    }

    private int count;
    private IEnumerator realNameCertify()
    {
        // Skips this tick while an earlier request is still waiting on sync.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        count += 1;
        Debug.Log("realNameCertify:" + count);

        CMRealNameCertifyData CMRealNameCertifyData_ = new CMRealNameCertifyData();
        CMRealNameCertifyData_.cuid = uid_;
        CMRealNameCertifyData_.idCard = idText_.text;
        CMRealNameCertifyData_.realName = nameText_.text;
        CMRealNameCertifyData_.channelId = channelId_;
        CMRealNameCertifyData_.tdid2 = CMM.current.getIOSFCUUID();

        // Waits for the request to finish before any of its result fields are read.
        yield return StartCoroutine(CMRealNameCertifyData_.sync());

        // A server error clears isExe and disarms polling, so the user can submit again.
        if (CMRealNameCertifyData_.hasServerError)
        {
            isExe = false;
            resetClick();
            yield break;
        }

        // isWait 1 means still pending and leaves polling running; any other value sets the
        // certified flag.
        CMM.current.realNameCertify = CMRealNameCertifyData_.isWait == 1 ? false : true;

        if (CMRealNameCertifyData_.isWait != 1)
        {
            // Only isWait 0 shows desc_[2] and closes the board; other values besides 1 set the
            // flag without closing.
            if (CMRealNameCertifyData_.isWait == 0)
            {
                tipMessage(desc_[2]);
                UIDFCExtend.PRIVORAClose(transform, true);
            }

        }

        isExe = false;

        // count rises once per started request, so the sixth completed request disarms polling,
        // because 6 > 5.
        if (count > 5)
        {
            resetClick();
        }

    }

    /// <summary>
    /// Shows the message for 1.5 seconds through the UI's singleton message.
    /// </summary>
    private void tipMessage(string msg) {
        CMM.current.ui.showSingletonMessage(msg, 1.5f);
    }

    string uid_;
    string channelId_;
    /// <summary>
    /// This must be called before submitting, since every request reads uid_ and channelId_ as they
    /// stand.
    /// </summary>
    public void loaded(string uid,string channelId){
        uid_ = uid;
        channelId_= channelId;
    }
}
