/*
 * In each frame during MatchState.Normal, moves the object to z = ±36.5 on its current side
 * whenever |z| is under 36, and logs an error each time.
 */
using UnityEngine;

public class CorrectGKBaller : MonoBehaviour
{
	private Transform trans_;
	
	void Start () 
	{
		this.trans_ = this.gameObject.GetComponent<Transform>();	
	}

	void Update () 
	{
		if(CoreGameManager.current == null) return;
		if(Mathf.Abs (trans_.position.z) < 36f && CoreGameManager.current.matchState == MatchState.Normal) //36f
		{
			// rr is the sign of z; at z = 0 this is 0/0, which gives NaN.
			float rr =  trans_.position.z / Mathf.Abs(trans_.position.z);
			trans_.position = new Vector3(trans_.position.x,trans_.position.y,rr*36.5f);
			Debug.LogError ("trans_.position.z) < 36f");
		}
	}
}
