using UnityEngine;

public class GuideStep6_301 : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Closes the step on the first frame in which step 6301 is needed.
        if (GM.current.playerClub.needGuide(6301))
        {
            UIExtend.CCClose(transform, true);
        }
        
    }
}
