/*
 * Shows a career speech popup that closes itself on click or after three seconds, restoring the
 * game's time scale first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACareerSpeechBoard : MonoBehaviour
{
	[SerializeField]
	protected Text memo_;

	[SerializeField]
	protected GameObject baller3DObj_;

	[SerializeField]
	protected GameObject goalKeeper3DObj_;

	[SerializeField]
	protected Button button_;

	private bool isGoalKeeper_;

	private bool isCaptain_;

	private float detalTime;

	private void Start()
	{
		button_.onClick.AddListener(buttonClick);
	}

	private void buttonClick()
	{
		PRIVORACoreGameManager.current.resetTimeScale();
		Object.DestroyImmediate(base.gameObject);
	}

	private void Update()
	{
		// Unscaled time keeps the timer running even when the time scale is zero.
		detalTime += Time.unscaledDeltaTime;
		if (detalTime > 3f)
		{
			buttonClick();
		}
	}
}
