/*
 * Sets this object's Text to the current version, joined as major.minor.code.res, e.g. 1.2.3.4.
 */
using UnityEngine;
using UnityEngine.UI;
public class VersionText : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        transform.GetComponent<Text>().text = CMM.current.currentVersion.majorVer + "." + CMM.current.currentVersion.minorVer + "." + CMM.current.currentVersion.codeVer + "." + CMM.current.currentVersion.resVer;
	}
}
