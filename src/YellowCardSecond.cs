/*
 * Shows a carded baller's name and the panel of that baller's team, then destroys itself three
 * seconds after autoClose is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class YellowCardSecond : MonoBehaviour
{
	public Text teamAcardText;
	public Text teamBcardText;
	public GameObject TeamAObj;
	public GameObject TeamBObj;

	public void loadData (Baller baller)
	{
		if (this.teamAcardText != null && baller != null) {
			this.teamAcardText.text = baller.data.name;
		}
		if (this.teamBcardText != null && baller != null) {
			this.teamBcardText.text = baller.data.name;
		}

		// A baller on neither team leaves both panels as they were; the name is written to both
		// texts either way.
		if (baller != null) {
			if (baller.team == CoreGameManager.current.teamA) {
				TeamAObj.SetActive (true);
				TeamBObj.SetActive (false);
			}
			if (baller.team == CoreGameManager.current.teamB) {
				TeamBObj.SetActive (true);
				TeamAObj.SetActive (false);
			}
		}
	}

	public void autoClose ()
	{
		StartCoroutine (closeSelf ());
	}
	
	public IEnumerator closeSelf ()
	{
		yield return new WaitForSeconds (3);
		UnityEngine.Object.DestroyImmediate (gameObject);
	}
}
