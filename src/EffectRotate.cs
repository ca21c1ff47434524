/*
 * Spins this object's transform every frame by SpeedX, SpeedY and SpeedZ degrees per second, using
 * unscaled time so the spin keeps going when the time scale is slowed or zero.
 */
using UnityEngine;

public class EffectRotate : MonoBehaviour
{
	private void Awake()
	{
		this.mTransform = base.transform;
	}

	private void Update()
	{
		float unscaledDeltaTime = Time.unscaledDeltaTime;
		float angleX = this.SpeedX * unscaledDeltaTime;
		float angleY = this.SpeedY * unscaledDeltaTime;
		float angleZ = this.SpeedZ * unscaledDeltaTime;
		bool hasTransform = this.mTransform != null;
		if (hasTransform)
		{
			this.mTransform.Rotate(angleX, angleY, angleZ);
		}
	}

	public float SpeedX;

	public float SpeedY;

	public float SpeedZ;

	private Transform mTransform;
}
