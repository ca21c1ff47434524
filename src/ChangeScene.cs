using UnityEngine;

public class ChangeScene : MonoBehaviour {
    /// <summary>
    /// Static, so it survives scene loads.
    /// </summary>
    static int currentLevel = 0;
	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Change(){

		// Toggles between build index 0 and 6; any other value does nothing.
		if (currentLevel == 0) {
			Application.LoadLevel (6);
			currentLevel = 6;
		} else if(currentLevel == 6) {
			Application.LoadLevel (0);
			currentLevel = 0;
		}
	}
}
