/*
 * Score icon component that adds nothing to PRIVORARectTransformBehaviours.
 */
using UnityEngine;

public class PRIVORAGamePointIcon : PRIVORARectTransformBehaviours
{
}
