/*
 * A CommonTip with no additions; all of its behaviour comes from CommonTip.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignTip : CommonTip {

}
