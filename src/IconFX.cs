/*
 * Adds no members of its own and inherits CCRectTransformBehaviours unchanged.
 */
using UnityEngine;

public class IconFX : CCRectTransformBehaviours {

}
