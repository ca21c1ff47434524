/*
 * Fades the material's _Color alpha linearly from 1 to 0 over lifeCycle seconds of game time, then
 * destroys the object. It disables itself on Start if there is no MeshRenderer or material.
 */
using System;
using UnityEngine;

public class XiaoFeiXiaFadeInOut : MonoBehaviour
{
	private void Start()
	{
		this.startTime = Time.time;
		MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
		if (!meshRenderer || !meshRenderer.material)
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
		if (elapsed > this.lifeCycle)
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
		else
		{
			// For example, lifeCycle 2 at 0.5 s elapsed gives alpha (2 - 0.5) / 2 = 0.75.
			float alpha = (this.lifeCycle - elapsed) / this.lifeCycle;
			if (this.mat)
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
