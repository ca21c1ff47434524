/*
 * An empty mask board that OpinionBoard shows after feedback is sent.
 */
using UnityEngine;
using UnityEngine.UI;
public class OpinionThanksBoard : CCMaskBehaviour
{
	
}
