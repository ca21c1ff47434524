/*
 * Adds no members; its base supplies the rectTrans used for flying icons.
 */
using UnityEngine;
public class PRIVORAIconFX : PRIVORARectTransformBehaviours {
	
}
