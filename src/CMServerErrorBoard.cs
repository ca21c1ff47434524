/*
 * Server error dialog: setCode shows the message for a status code and relabels the button, and a
 * click runs OnClick, which picks how CMPomeloManager.current handles pending messages (resend,
 * timeout resend, clear, or clear and load the Logon or Splash scene) before the dialog is moved
 * off screen and destroyed. For ERR_TIMEOUT, Update counts down three seconds on the button label
 * and then clicks by itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class CMServerErrorBoard : MonoBehaviour {

	[SerializeField]
    protected Text text_;
    [SerializeField]
	protected Text errorLogText_;
    [SerializeField]
    protected Button button_;
	private bool isCountTime=false;
    protected int code_;
    /// <summary>
    /// Off-screen position applied just before the object is destroyed.
    /// </summary>
    Vector3 you_cannot_see_me = new Vector3(10000, 10000, 0);
    /// <summary>
    /// Seconds left in the timeout countdown; it starts at 3 and setCode does not reset it.
    /// </summary>
    float detal = 3;
    void Start() {
        button_.onClick.AddListener(Click);
    }
    public virtual void setCode(int code = 0)
	{
		text_.text = KOFStatusCode.messageByCode (code);
        code_ = code;
		isCountTime = false;
		// Any nonzero code gets the confirm label; the switch and the check below override it for
		// retryable codes and the treasure hunt codes.
		if(code!=0)
			button_.GetComponentInChildren<Text>().text = "确定";
		switch (code) {
		case KOFStatusCode.ERR_TIMEOUT:
		case KOFStatusCode.ERR_REVERIED:
		case KOFStatusCode.ERR_SEENDMSG:
			if (code == KOFStatusCode.ERR_TIMEOUT)
			{
				isCountTime = true;
			}
			button_.GetComponentInChildren<Text> ().text = "重试";
			break;
		default:
			break;
		}

		if (code == KOFStatusCode.MagicalTreasureHuntNoGold || code == KOFStatusCode.MagicalTreasureHuntNoOpportunity)
		{
			button_.GetComponentInChildren<Text> ().text = "刷新";
		}
    }
    protected void Click() {
        isCountTime = false;
        StartCoroutine(SyncClick());
    }
    protected IEnumerator SyncClick() {
        OnClick();
        // OnClick may load another scene, so the object is checked with Unity's destroyed-object
        // comparison before its transform is touched.
        if (null != this) {
            transform.localPosition = you_cannot_see_me;
            DestroyImmediate(transform.gameObject);
        }
        yield return new WaitForEndOfFrame();
    }
    protected virtual void OnClick() {
        if (code_ == KOFStatusCode.ERR_REVERIED || code_ == KOFStatusCode.ERR_SEENDMSG) {
            CMPomeloManager.current.ResendMessage();
        }else if (code_ == KOFStatusCode.ERR_MUTILATION || code_ == KOFStatusCode.REMOP_TOKEN)
        {
            CMPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
        }
		else if (code_ == KOFStatusCode.SERVER_UPDATE)
		{
			CMPomeloManager.current.ClearAllMessage();
			CMM.current.LoadSceneLevel(CMSceneLevel.Splash);
		}
        else if (code_ == KOFStatusCode.WEB_SERVER_INTERNAL_ERROR) {
            CMPomeloManager.current.ResendMessage();
        } else if (code_ == KOFStatusCode.ERR_TIMEOUT) {
            CMPomeloManager.current.TimeOutResendMessage();
        }
		else if (code_==KOFStatusCode.MagicalTreasureHuntNoGold||code_==KOFStatusCode.MagicalTreasureHuntNoOpportunity)
		{
			CMPomeloManager.current.ClearAllMessage();
		}
		else if(code_==KOFStatusCode.MagicalTreasureNoShowOp)
		{
			CMPomeloManager.current.ClearAllMessage();
		}
        else if (code_ == KOFStatusCode.MagicalTreasureNotStrength)
        {
            CMPomeloManager.current.ClearAllMessage();
        }
		else if(code_==KOFStatusCode.SystemTimeError)
		{
            CMPomeloManager.current.ClearAllMessage();
		}
		else if(code_==KOFStatusCode.NotDisplay)
		{
            CMPomeloManager.current.ResendMessage();
		}
        else if(code_==KOFStatusCode.MagicalPyramidNotMoney)
        {
            CMPomeloManager.current.ClearAllMessage();
        }
		else if(code_==KOFStatusCode.ERR_NOSERVER)
		{
			CMPomeloManager.current.ClearAllMessage ();
			CMM.current.LoadSceneLevel (CMSceneLevel.Splash);
		}
        else {
            CMPomeloManager.current.ClearErrorAndResponseMessage();
        }
    }
	void Update()
	{
		if (isCountTime && null != button_ && null!=button_.GetComponentInChildren<Text>()) {
			detal -= Time.deltaTime;
			// Example: with detal at 2.4 the label reads 重试(3), at 0.6 it reads 重试(1); once detal
			// reaches 0 or below the countdown stops and Click runs once.
			if(detal>2)
			button_.GetComponentInChildren<Text>().text = "重试(3)";
			else if(detal>1)
				button_.GetComponentInChildren<Text>().text = "重试(2)";
			else if(detal>0)
				button_.GetComponentInChildren<Text>().text = "重试(1)";
			else
			{
				isCountTime = false;
				Click();
			}
		}
	}
}
