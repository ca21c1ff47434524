using UnityEngine;

public class GuideStep5_73 : MonoBehaviour {
    // Use this for initialization
    void Start ()
    {
	
	}
	
    // Update is called once per frame
    void Update ()
    {
        if (GM.current.playerClub.needGuide(573))
        {
            UIExtend.CCClose(transform, true);
        }
        
    }
}
