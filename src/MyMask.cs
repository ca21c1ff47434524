/*
 * A UI Mask that also hands its rectangle to the particle systems below it. On Start it reads the
 * RectTransform's world corners, where index 0 is bottom-left and index 2 is top-right. It writes
 * those x and y values into _MinX, _MinY, _MaxX and _MaxY on each particle renderer's material.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMask : Mask
{
	protected override void Start()
	{
		base.Start();
		ParticleSystem[] componentsInChildren = base.transform.GetComponentsInChildren<ParticleSystem>();
		Vector3[] corners = new Vector3[4];
		(base.transform as RectTransform).GetWorldCorners(corners);
		float x = corners[0].x;
		float y = corners[0].y;
		float x2 = corners[2].x;
		float y2 = corners[2].y;
		foreach (ParticleSystem particleSystem in componentsInChildren)
		{
			// These values go to sharedMaterial, so every renderer using that material receives
			// the same bounds.
			particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", x);
			particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", y);
			particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", x2);
			particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", y2);
		}
	}

	public void Change()
	{
		base.Start();
	}
}
