/*
 * Update scene: Awake picks the background for debug or normal mode, then Start runs one coroutine
 * that initialises tracking, downloads any server version newer than the local one, loads asset
 * bundle and IFix data, fetches activity and server data while advancing the slider, connects to
 * the gate, and finally loads the logon scene or shows an error board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using IFix.Core;

public class UpgradeAppController : MonoBehaviour
{
	WWW download_;

	[SerializeField]
	protected Text progressText_;

	[SerializeField]
	public CCLoadingBar downloadLoadingBar;

	[SerializeField]
	protected Image image_;

	public GameObject nBg_;
	public GameObject iosBg_;
	public Slider slider_;

	float progress;

	private void Awake ()
	{
		// Debug state shows the iOS background and hides the normal one; otherwise the reverse.
		if (CMM.current.getDebugState ()) {
			nBg_.SetActive (false);
			iosBg_.SetActive (true);
		} else {
			nBg_.SetActive (true);
			iosBg_.SetActive (false);
		}
	}
	void Start ()
	{
		StartCoroutine (next ());
	}

	IEnumerator next ()
	{
		TalkingDataAdTracking.MyInit ();//talkingdataAdtracking sdk功能
		yield return new WaitForEndOfFrame ();
		AdTrackingReciveManager.current.AdTrackingtdidAndroid ();

		yield return new WaitForEndOfFrame ();
		AdTrackingReciveManager.current.AdTrackingOSVersionAndroid ();

		TalkingDataGA.OnStart (CMM.current.configData.talkingDataAppId, CMM.current.gameConfig.channelId);
		JpushManager.current.getRegistrationID ();

		yield return StartCoroutine (CMM.current.loadServerVersions ());

		if ((null != CMM.current.versions) && (CMM.current.versions.Length > 0)) {
			for (int i = 0; i < CMM.current.versions.Length; i++) {
				var version = CMM.current.versions [i];
				var versionCurrent = CMM.current.currentVersion;

				if ((version.majorVer > versionCurrent.majorVer) ||

				                   (version.majorVer == versionCurrent.majorVer && version.minorVer > versionCurrent.minorVer) ||

				                   (version.majorVer == versionCurrent.majorVer && version.minorVer == versionCurrent.minorVer
				                   && version.codeVer > versionCurrent.codeVer)

				                   || (version.majorVer == versionCurrent.majorVer && version.minorVer == versionCurrent.minorVer
				                   && version.codeVer == versionCurrent.codeVer && version.resVer > versionCurrent.resVer)) {
					progressText_.text = "正在下载更新包..." + (i + 1);
					slider_.value = 0f;
					string platform = "/";
					
					platform = version.iosCDN;
					
					CMM.current.isLoadCDNError = false;
					yield return StartCoroutine (CMM.current.downloadUpdateFiles (slider_, version.host, platform));
					// A package that did not download or unpack is not saved as applied, nor any after
					// it, so the next start fetches it again.
					if (CMM.current.isLoadCDNError) {
						break;
					}
					slider_.value = 1f;

					// The current version advances after each package, so later entries in the
					// list are compared against the version just applied.
					CMM.current.currentVersion.majorVer = version.majorVer;
					CMM.current.currentVersion.minorVer = version.minorVer;
					CMM.current.currentVersion.codeVer = version.codeVer;
					CMM.current.currentVersion.resVer = version.resVer;
					CMM.current.saveLocalVersion ();
					progressText_.text = "下载完成，正在进行更新...".UIlocalize ();
				}
			}

			// Asset bundle list and IFix load run only when the server returned at least one
			// version.
			yield return StartCoroutine (CMM.current.loadABList ());
			CMM.current.loadIFix ();
		}

		progressText_.text = "正在获取服务器信息...请稍后".UIlocalize ();
		slider_.value = 0f;
		// Clearing the flag here means the error board at the end reflects only failures in the
		// status and list loads below.
		CMM.current.isLoadCDNError = false;
		yield return StartCoroutine (CMM.current.loadKOFStatusCode ()); //获取kof活动是否开启！
		
		// The slider jumps to 0.9 and then steps by 0.01 as each request finishes.
		slider_.value = 0.9f;
		yield return StartCoroutine (CMM.current.loadPRIVORAStatusCode ()); //获取DFC活动是否开启！

		slider_.value = 0.91f;
		yield return StartCoroutine (CMM.current.loadKOFActivitiesGoto ());

		slider_.value = 0.92f;
		yield return StartCoroutine (CMM.current.loadKOFOpenState ());
		
		slider_.value = 0.93f;
		yield return StartCoroutine (CMM.current.loadPRIVORAActivitiesGoto ());

		slider_.value = 0.94f;
		yield return StartCoroutine (CMM.current.loadPRIVORAOpenState ());

		slider_.value = 0.95f;
		yield return StartCoroutine (CMM.current.loadPushList ());

		slider_.value = 0.96f;
		yield return StartCoroutine (CMM.current.loadPRIVORAPushList ());

		slider_.value = 0.97f;
		yield return StartCoroutine (CMM.current.loadKOFServerList ()); //去服务器请求KOF服务器状态

		slider_.value = 0.98f;
		yield return StartCoroutine (CMM.current.loadPRIVORAServerList ()); //去服务器请求DFC服务器状态

		slider_.value = 0.99f;
		yield return StartCoroutine (CMM.current.loadAccountServerList ());
		// With no account server list (from the Splash or here) there is no server to reach: the 478 board below.
		if (!CMM.current.getDebugState () && CMM.current.accountServer != null) {
			CMPomeloManager.current.ConnectGate (CMM.current.accountServer.host, CMM.current.accountServer.port);
			float outTime = 0f;//连接服务器超时判断时间
			// Waits frame by frame until the gate reports connected; the next step starts only
			// after that.
			while (!CMM.current.getConnectGateState ()) {
				outTime += Time.deltaTime;
				yield return new WaitForEndOfFrame ();
			}
			SDK360Manager.getIOSAdServcesToken ();
		}
		if(!CMM.current.getDebugState() && CMM.current.accountServer != null){
			CMM.current.getActivateData();
			yield return StartCoroutine(CMM.current.submitASAActivate());

		}
		slider_.value = 1f;
		progressText_.text = "服务器信息获取成功".UIlocalize ();
		
		// Code 478 shows the server error board and the scene stays here; otherwise the Logon
		// level is set and build scene 2 loads.
		if (CMM.current.isLoadCDNError) {
			CMM.current.ui.show<CMServerErrorBoard> ("CMPrefabs/CMCommon/").setCode (478);
		} else {
			CMM.current.setCurrentSceneLevel (CMSceneLevel.Logon);
			Application.LoadLevel (2);
		}
		
		yield return new WaitForEndOfFrame ();
	}
}
