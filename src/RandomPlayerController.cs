using UnityEngine;

public class RandomPlayerController : MonoBehaviour
{
    private float elapsedTime_ = 0;
    private Animator animatorController_;
	// Use this for initialization
	void Start ()
	{
	    animatorController_ = GetComponentsInChildren<Animator>()[0];

	}
	
	// Update is called once per frame
	void Update () {
	    // Uses the game's own delta time, so pausing or scaling game time also slows the animation
	    // changes.
	    elapsedTime_ += GM.current.deltaTime;
        // Every 1.5 seconds the animator's speed is set to a new random value between 0 and 1.
        if (elapsedTime_ > 1.5f)
	    {
	        elapsedTime_ = 0;
	        animatorController_.SetFloat("speed", Random.Range(0, 1f));

	    }
	}
}
