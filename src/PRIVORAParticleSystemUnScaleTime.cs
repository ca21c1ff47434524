using UnityEngine;

/// <summary>
/// Advances the particle system by unscaled time so effects keep playing when Time.timeScale is 0,
/// such as during a pause.
/// </summary>
public class PRIVORAParticleSystemUnScaleTime : MonoBehaviour
{
    private ParticleSystem mParticle;
	// Use this for initialization
	void Awake ()
    {
		if(mParticle==null)
        {
            mParticle = this.gameObject.GetComponent<ParticleSystem>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(mParticle==null)
        {
            return;
        }
        // restart false continues from the current state rather than rewinding every frame.
        mParticle.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
