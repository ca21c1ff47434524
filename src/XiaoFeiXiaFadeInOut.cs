using System;
using UnityEngine;

public class XiaoFeiXiaFadeInOut : MonoBehaviour
{
	private void Start()
	{
		this.startTime = Time.time;
		MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
		// With no renderer or material the component disables itself, so the object is neither
		// faded nor destroyed.
		bool flag = !meshRenderer || !meshRenderer.material;
		if (flag)
		{
			base.enabled = false;
		}
		else
		{
			this.mat = meshRenderer.material;
			this.ReplaceSharder();
		}
	}

	private void Update()
	{
		float elapsed = Time.time - this.startTime;
		bool flag = elapsed > this.lifeCycle;
		if (flag)
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
		else
		{
			// Alpha falls linearly from 1 to 0: with lifeCycle 2, alpha is 0.75 at 0.5 s.
			float alpha = (this.lifeCycle - elapsed) / this.lifeCycle;
			bool flag2 = this.mat;
			if (flag2)
			{
				Color color = this.mat.GetColor("_Color");
				color.a = alpha;
				this.mat.SetColor("_Color", color);
			}
		}
	}

	private void ReplaceSharder()
	{
	}

	public float lifeCycle = 2f;

	private float startTime;

	private Material mat;
}
