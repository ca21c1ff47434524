/*
 * Loops effect around bg's four local corners, using unscaled time so the motion continues even
 * when timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class isMeEffect : MonoBehaviour{

    [SerializeField]
    private RectTransform bg;
    
    [SerializeField]
    private Transform effect;

    private Vector3[] v = new Vector3[4];
    /// <summary>
    /// Starting at 0.9 starts the first lap on the first frame with any positive delta; each lap is
    /// four 0.2-second moves, restarted every 0.9 seconds.
    /// </summary>
    private float time = 0.9f;
	// Use this for initialization
	void Start () {
        bg.GetLocalCorners(v);
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.unscaledDeltaTime;
        if(time > 0.9f){
            // GetLocalCorners orders corners bottom-left, top-left, top-right, bottom-right, so
            // the path runs top-right, bottom-right, bottom-left, top-left.
            effect.runAction( new CCSequence (new  CCMoveTo(v[2], 0.2f),new CCMoveTo(v[3], 0.2f),
                                              new CCMoveTo(v[0], 0.2f),new CCMoveTo(v[1], 0.2f)
                                            ));
            time = 0;
            
        }
	}
}
