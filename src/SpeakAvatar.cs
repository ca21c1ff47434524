/*
 * Empty component; SpeakInput closes its transform on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpeakAvatar : MonoBehaviour {

}
