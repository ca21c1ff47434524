/*
 * Advances a particle system and its children by unscaled time each frame, so it keeps playing
 * while the game's time scale is zero.
 */
using UnityEngine;
/// <summary>
/// 粒子动画 控制器
/// </summary>
public class ParticaleAnimator : MonoBehaviour
{

    private ParticleSystem particle;
	void Awake()
	{
		particle = GetComponent<ParticleSystem>();
	}

	void Start ()
    {
	
	}
	
	void Update ()
    {
        particle.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
