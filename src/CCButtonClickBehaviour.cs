/*
 * Base class for buttons that play a sound and run a coroutine when clicked. Awake hooks Click to
 * the Button. Click plays getMusic and starts SyncClick when CanClick allows it; otherwise it
 * plays getErrorMusic. An empty path from either hook skips the sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public abstract class CCButtonClickBehaviour : MonoBehaviour {

	protected Button btn_;

	virtual protected void Awake()
	{
		btn_ = GetComponent<Button>();
		btn_.onClick.AddListener(Click);
	}

	virtual protected string getMusic()
	{
		return "Audio/hitButton";
	}

	virtual protected string getErrorMusic()
	{
		return "Audio/waringEffect";
	}

	virtual protected bool CanClick()
	{
		return true;
	}

	protected void Click()
	{
		if (CanClick()) 
		{
			if (getMusic()!="") {
				CMM.current.playSoundEffect(getMusic());
			}
			StartCoroutine(SyncClick());
		}
		else
		{
			if (getErrorMusic()!="") {
				CMM.current.playSoundEffect(getErrorMusic());
			}
		}
	}

	protected abstract IEnumerator SyncClick();
}
