/*
 * Runs in edit mode too; holds a particle scale value and copies it into prevScale on Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleScaler : MonoBehaviour
{
	private void Start()
	{
		this.prevScale = this.particleScale;
	}

	public float particleScale = 1f;

	public bool alsoScaleGameobject = true;

	private float prevScale;
}
