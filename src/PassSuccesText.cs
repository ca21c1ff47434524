/*
 * Label that shows the pass success count from CoreGameManager as an "N / 3" counter, with a short
 * scale pulse. Update polls the counter each frame, but only in the three-person pass training or
 * core game states and not in the two-person pass case, and redraws only when the value has
 * changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJson;
using IFix.Core;

public class PassSuccesText : MonoBehaviour
{
	UnityEngine.UI.Text passSuccesText;
	UnityEngine.UI.Image passSuccesImg;

	int passSuccesCount;

	private void Awake ()
	{
		// Starting at -1 makes the first poll differ even from a count of 0, so the label appears
		// on the first eligible frame.
		passSuccesCount = -1;
		passSuccesText = GetComponentInChildren<UnityEngine.UI.Text> ();
		passSuccesImg = GetComponent<UnityEngine.UI.Image> ();
	}
	// Use this for initialization
	void Start ()
	{
		// Only the text is null-checked; the image is assumed present on the same object whenever
		// a child Text exists.
		if (null != passSuccesText) {
			passSuccesText.text = "";
			passSuccesImg.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GM.current.playerClub.is2PersonPassSuYaLeiSiPassToMeiXi ()) {
			if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass || CoreGameManager.current.matchState == MatchState.CoreGame) {
				if (passSuccesCount != CoreGameManager.current.passSuccesCount) {
					passSuccesCount = CoreGameManager.current.passSuccesCount;
					if (null != passSuccesText) {
						passSuccesText.text = "传球成功 " + passSuccesCount + " / 3 次";
						passSuccesImg.enabled = true;
						// Scales up to 1.1 and back to 1 as the pulse for each new count.
						passSuccesText.transform.runActions (new CCScaleTo (1.1f, 0.25f), new CCScaleTo (1f, 0.1f));
					}
				}
			}
		}
	}
}
