/*
 * Startup coroutine: reads the config, login game config and version config, loads the local
 * version, then waits until the account server list has loaded before marking the UpgradeApp scene
 * level and loading build scene 1. The reads come first because later steps use what they load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class SplashController : MonoBehaviour
{
	[SerializeField]
	protected Image image_;

	[SerializeField]
	IEnumerator Start ()
	{
		CMM.current.readConfig ();
		CMM.current.readLoginGameConfig ();
		CMM.current.readVersionConfig ();
		CMM.current.loadLocalVersion ();
		yield return StartCoroutine (CMM.current.loadAccountServerList ());
		CMM.current.setCurrentSceneLevel (CMSceneLevel.UpgradeApp);
		Application.LoadLevel (1);

		yield return new WaitForEndOfFrame ();
	}

	public void LBQueryUpdate ()
	{}
}
