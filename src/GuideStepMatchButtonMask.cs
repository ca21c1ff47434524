/*
 * Guide panel that adds nothing to the inherited empty pointer handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStepMatchButtonMask : GuideStepEvents
{
}
