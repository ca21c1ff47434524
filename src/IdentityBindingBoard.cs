/*
 * Real-name identity binding panel. On Start it wires the bind button and asks the server whether
 * the account is already bound, and if it is, it writes desc_[3] to the output text. The bind
 * button checks the lengths of the ID and the name and then sends both to the server, showing
 * desc_[4] or desc_[2] depending on the reply. Judge is a check-character test that starts the
 * same request only when the last character matches. desc_ must hold at least six entries, because
 * indexes 0 to 5 are used.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class IdentityBindingBoard : CCMaskBehaviour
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
    protected string[] desc_;

    /// <summary>
    /// Set by Verification from the input field and read later by realNameCertify, so the request
    /// sends the ID as it was when the button was pressed.
    /// </summary>
    string ID;
    void Start()
    {
        this.btnBind_.onClick.AddListener(Verification);
        StartCoroutine(GetIdentityBindingState());
    }

    IEnumerator GetIdentityBindingState()
    {
        GetBindingIdentityStateWrapper bw = new GetBindingIdentityStateWrapper();
        yield return StartCoroutine(bw.sync());
        if (bw.hasServerError)
        {
            yield break;
        }

        bw.syncToMemory();

       

        // Only the bound case changes the text. When isBindIdentity is any other value, the output
        // keeps its current content.
        if (bw.isBindIdentity == 1)
        {
            output.text = desc_[3];
        }
    }

    void Verification()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        ID = idText_.text.ToString();
        // Needs exactly 18 characters and a name of at least two characters. Any other case that
        // is not shorter than 18, such as 19 characters or a one-letter name with a valid length,
        // falls through to desc_[5].
        if (ID.Length == 18 && nameText_.text.Length>1)
        {
            StartCoroutine(realNameCertify());
        }
        else if (ID.Length < 18)
        {
            tipMessage(desc_[1]);
        }
        else
        {
            tipMessage(desc_[5]);
        }
    }

    /// <summary>
    /// Takes the remainder of allNum divided by 11 and compares LastNum with the expected
    /// character: 0→1, 1→0, 2→X, 3→9, 4→8 and so on down to 10→2. For example, allNum 25 gives 3,
    /// so only "9" starts the request. A negative allNum gives a negative remainder, matches no
    /// branch and does nothing.
    /// </summary>
    void Judge(int allNum, string LastNum)
    {
        int field = allNum % 11;
        int LastnumInt;
        // A non-numeric LastNum such as "X" makes result false, so the numeric branches reject it.
        // Remainder 2 compares the string directly instead.
        bool result = int.TryParse(LastNum, out LastnumInt);
        if (field == 0)
        {
            if (result && LastnumInt == 1)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 1)
        {
            if (result && LastnumInt == 0)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 2)
        {
            Debug.Log("最后一位数是X");
            // Accepts the letter in either case.
            if (LastNum == "x" || LastNum == "X")
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 3)
        {
            if (result && LastnumInt == 9)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 4)
        {
            if (result && LastnumInt == 8)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 5)
        {
            if (result && LastnumInt == 7)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 6)
        {
            if (result && LastnumInt == 6)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 7)
        {
            if (result && LastnumInt == 5)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 8)
        {
            if (result && LastnumInt == 4)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 9)
        {
            if (result && LastnumInt == 3)
            {
                StartCoroutine(realNameCertify());
            }
            else
            {
                output.text = desc_[0];
                tipMessage(desc_[0]);
            }
        }
        if (field == 10)
        {
            if (result && LastnumInt == 2)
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

    IEnumerator realNameCertify()
    {
        RealNameCertifyWrapper rw = new RealNameCertifyWrapper();
        rw.realName = nameText_.text.ToString();
        rw.idCard = ID;
        yield return StartCoroutine(rw.sync());
        if (rw.hasServerError)
        {
            yield break;
        }
        rw.syncToMemory();
        // A reply with isWait of 1 shows desc_[4]. Any other value shows desc_[2]. A server error
        // shows neither message.
        if (rw.isWait == 1)
        {
            tipMessage(desc_[4]);
        }
        else
        {
            tipMessage(desc_[2]);
        }
    }

    void tipMessage(string msg)
    {
        // Every message in this class goes through this call, which shows it as the shared
        // singleton message with a second argument of 1.5.
        CMM.current.ui.showSingletonMessage(msg,1.5f);
    }
}
