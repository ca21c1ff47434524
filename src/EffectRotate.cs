using UnityEngine;

public class EffectRotate : MonoBehaviour
{
	private void Awake()
	{
		this.mTransform = base.transform;
	}

	private void Update()
	{
		// Unscaled time keeps the spin going when Time.timeScale is 0. Speeds are degrees per
		// second.
		float unscaledDeltaTime = Time.unscaledDeltaTime;
		float num = this.SpeedX * unscaledDeltaTime;
		float num2 = this.SpeedY * unscaledDeltaTime;
		float num3 = this.SpeedZ * unscaledDeltaTime;
		bool flag = this.mTransform != null;
		if (flag)
		{
			this.mTransform.Rotate(num, num2, num3);
		}
	}

	public float SpeedX;

	public float SpeedY;

	public float SpeedZ;

	private Transform mTransform;
}
