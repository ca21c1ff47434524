/*
 * In each frame during MatchState.Normal, keeps only the object's yaw when pitch or roll exceeds 8
 * degrees.
 */
using UnityEngine;

public class CorrectBallerRotation : MonoBehaviour
{
	private Transform trans_;
	
	void Start () 
	{
		trans_ = transform;
    }

	void Update ()
	{
		correct();
	}

	private void correct()
	{
		if(CoreGameManager.current == null || CoreGameManager.current.matchState != MatchState.Normal) return;
		// eulerAngles lies between 0 and 360, so a tilt of -3 reads as 357 and also triggers the
		// reset.
		if(Mathf.Abs(this.trans_.rotation.eulerAngles.x) > 8f || Mathf.Abs(this.trans_.rotation.eulerAngles.z) > 8f)
		{
            this.trans_.rotation = Quaternion.Euler(0f,this.trans_.rotation.eulerAngles.y,0f);
		}
	}
}
