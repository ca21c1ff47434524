/*
 * Shows one saved account or phone name as a list entry. On click, it fills the enclosing LoginBox
 * with the trimmed name and a masked password, then runs that box's list-click handler. load must
 * run first, because it supplies both the text and the login type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoginBoxName : MonoBehaviour
{
    [SerializeField]
    protected Button Button_;
    [SerializeField]
    protected Text text_;
    private CMLoginType type_;

    private void Start()
    {
        this.Button_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClick));
    }

    private void OnClick()
    {
        LoginBox box = UIExtend.CCFindInParents<LoginBox>(this.transform);
        // Any type other than Account, including Phone, Visitor or a never-set default, takes the
        // phone branch.
        if (this.type_ == CMLoginType.Account)
        {
            box.SetAccountInfo(this.text_.text.Trim(), "******");
            box.AccountListClick();
        }
        else
        {
            box.SetPhoneInfo(this.text_.text.Trim(), "******");
            box.PhoneListClick();
        }
        CMM.current.realNameCertify = true;
    }

    public void load(string text, CMLoginType type)
    {
        this.text_.text = text;
        this.type_ = type;
    }
}
