/*
 * Clips a child particle effect to a rectangle by writing four bounds to its material. SetParticle
 * finds the nearest parent ScrollRect and uses the world corners of the Mask beneath it. Without a
 * ScrollRect or Mask, or when isMask is false, the bounds default to -50 to 50. Because
 * sharedMaterial is used, the bounds reach every renderer sharing that material, and the getters
 * read them back from there.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetParticlesSystems : MonoBehaviour
{

	private ParticleSystem particleSystem;
    public bool isBorder;
	private void Awake()
	{
		particleSystem = GetComponentInChildren<ParticleSystem>();
	}

	public void loadData(float minX = 0, float minY = 0, float maxX = 0, float maxY = 0)
	{
		particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", minX);
		particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", minY);
		particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", maxX);
		particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", maxY);
	}


	public float getMinX()
	{
		return (particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MinX"));
	}

	public float getMinY()
	{
		return (particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MinY"));
	}

	public float getMaxX()
	{
		return (particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MaxX"));
	}

	public float getMaxY()
	{
		return (particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MaxY"));
	}

	public void SetParticle(bool isMask = true)
	{
		float minX = -50;
		float minY = -50;
		float maxX = 50;
		float maxY = 50;

		Vector3[] corners = new Vector3[4];

		// The parent ScrollRect is searched only for its Mask child; the mask supplies the
		// clipping area.
		ScrollRect scroll = UIExtend.CCFindInParents<ScrollRect> (this.transform);
		if (scroll && isMask)
		{

			Mask mask = scroll.gameObject.GetComponentInChildren<Mask> ();

			if (mask != null)
			{
				(mask.transform as RectTransform).GetWorldCorners (corners);
				// GetWorldCorners returns bottom-left first and top-right third, so those two
				// corners give the minimum and maximum.
				minX = corners [0].x;
				minY = corners [0].y;
				maxX = corners [2].x;
				maxY = corners [2].y;
			}
		}
		loadData (minX, minY, maxX, maxY);
	}
} 
