/*
 * Board offering two share choices plus two close buttons, wired up in Start. Each share button
 * plays the click sound, calls iOSShareInfoManager.GetPushImagePathStr with true for timeline and
 * false for session, and then destroys the board at once. Both close buttons share one handler
 * that closes the board through UIExtend.CCClose.
 */
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class ShareChooseSceneBoard : MonoBehaviour
{
	[SerializeField]
	protected Button timelineButton_;

	[SerializeField]
	protected Button sessionButton_;

	[SerializeField]
	protected Button closeButton_;

	[SerializeField]
	protected Button boardCloseButton_;

	public GameObject parentBoard_;

	// Use this for initialization
	private void Start ()
	{
		timelineButton_.onClick.AddListener (timelineButton_click);
		sessionButton_.onClick.AddListener (sessionButton_click);
		closeButton_.onClick.AddListener (closeButton_click);
		boardCloseButton_.onClick.AddListener (closeButton_click);
	}
	
	private void timelineButton_click ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		iOSShareInfoManager.GetPushImagePathStr (true);
		// Destroying immediately removes the board in the same frame, so a second click cannot
		// trigger another share.
		DestroyImmediate (gameObject);
	}
	private void sessionButton_click ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		iOSShareInfoManager.GetPushImagePathStr (false);
		DestroyImmediate (gameObject);
	}
	private void closeButton_click ()
	{
		UIExtend.CCClose(transform, true);
	}
}
