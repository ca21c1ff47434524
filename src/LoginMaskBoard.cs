/*
 * Covers the login screen while the SDK login runs. Start hooks up the click handler, starts the
 * login, then polls every frame. On isLogined it shows the notice board and closes. On isLoginBox
 * it only closes. isLogined is checked first, so if both flags are set the notice board appears. A
 * click sets isExe, and Update clears it after 10 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoginMaskBoard : CCMaskBehaviour {

	[SerializeField]
	protected Button maskButton_;

    //防止注销冲突老是误点服务器列表
    private bool isExe = false;
    /// <summary>
    /// Adds up unscaled seconds while isExe is set, so a paused Time.timeScale does not stretch the
    /// 10-second window.
    /// </summary>
    private float detalTime = 0;

	IEnumerator Start()
	{
		maskButton_.onClick.AddListener (maskClick);
		CCSDKManager.current.login ();
		while(true)
		{
			if (CMM.current.isLogined)
			{
                CMM.current.ui.showPRIVORAScale<LoginGameNoticeBoard>("Prefabs/UI/DynamicReading/");

				UIExtend.CCClose( transform, true );

				break;
			}
			else if(CMM.current.isLoginBox)
			{
                UIExtend.CCClose(transform, true);
                break;
			}
			else
				yield return new WaitForEndOfFrame ();
		}
	}

	protected void maskClick()
	{
        // Only a repeat click inside the window with a Cpp or Http debug server returns early. Any
        // other click sets isExe again but does not reset detalTime, so the window is not
        // extended.
        if (isExe && CMM.current.server != null) {
            if (CMM.current.server.debug == CMDebugState.Cpp || CMM.current.server.debug == CMDebugState.Http)
            {
                return;
            }
        }
     
        isExe = true;
        Debug.Log("maskClick");
    }


    private void Update()
    {
        if (isExe)
        {
            detalTime += Time.unscaledDeltaTime;
            //10秒刷新条件
            if (detalTime > 10)
            {
                detalTime = 0;
                isExe = false;
            }
        }
    }

}
