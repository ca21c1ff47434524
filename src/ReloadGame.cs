/*
 * OnButtonClick asks CMM.current to load CurrentSceneLevel, reloading that scene level.
 */
using UnityEngine;

public class ReloadGame : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
	
    public void OnButtonClick()
    {
        CMM.current.LoadSceneLevel(CMM.current.CurrentSceneLevel);
    }
}
