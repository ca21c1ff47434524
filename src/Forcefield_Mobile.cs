/*
 * Shows hit marks on a shield mesh through six shader vectors used as a ring buffer. OnHit takes a
 * world point, called directly or once per collision contact when CollisionEnter is set. It stores
 * the point in the shield's local space with an alpha in w, then moves to the next slot, wrapping
 * after the sixth. Hits that come less than ReactSpeed seconds after the last accepted hit are
 * ignored. Each frame Update adds to that timer, and FadeMask fades every alpha and sends all
 * slots to the material as _Pos_0 to _Pos_5.
 */
using UnityEngine;

[AddComponentMenu("Forge3D/Force Field/Force Field")]
public class Forcefield_Mobile : MonoBehaviour
{
	private void Start()
	{
		// Renderer.material returns a per-object material instance, so hits on one shield do not
		// show on others that share the asset.
		this.mat = this.shield.GetComponent<Renderer>().material;
		this.mesh = this.shield.GetComponent<MeshFilter>();
		this.shaderPropsID = new int[this.interpolators];
		for (int i = 0; i < this.interpolators; i++)
		{
			this.shaderPropsID[i] = Shader.PropertyToID("_Pos_" + i.ToString());
		}
		this.shaderProps = new Vector4[this.interpolators];
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		bool collisionEnter = this.CollisionEnter;
		if (collisionEnter)
		{
			foreach (ContactPoint contactPoint in collisionInfo.contacts)
			{
				this.OnHit(contactPoint.point, 1f);
			}
		}
	}

	public void OnHit(Vector3 hitPoint, float hitAlpha = 1f)
	{
		bool canReact = this.curTime >= this.ReactSpeed;
		if (canReact)
		{
			Vector4 hitProp = this.mesh.transform.InverseTransformPoint(hitPoint);
			hitProp.w = Mathf.Clamp(hitAlpha, 0f, 1f);
			this.shaderProps[this.curProp] = hitProp;
			this.curTime = 0f;
			this.curProp++;
			bool allSlotsUsed = this.curProp == this.interpolators;
			if (allSlotsUsed)
			{
				this.curProp = 0;
			}
		}
	}

	private void FadeMask()
	{
		for (int i = 0; i < this.interpolators; i++)
		{
			Vector4 fadedProp = this.shaderProps[i];
			fadedProp.w = 0f;
			// Only w differs between the two vectors, so each frame w shrinks by the factor 1 -
			// deltaTime*DecaySpeed. At 60 fps with DecaySpeed 2 that is about 3% per frame, an
			// exponential fade, and the stored position stays unchanged.
			this.shaderProps[i] = Vector4.Lerp(this.shaderProps[i], fadedProp, Time.deltaTime * this.DecaySpeed);
			this.mat.SetVector(this.shaderPropsID[i], this.shaderProps[i]);
		}
	}

	private void Update()
	{
		this.curTime += Time.deltaTime;
		this.FadeMask();
	}

	private int interpolators = 6;

	public float DecaySpeed = 2f;

	public float ReactSpeed = 0.1f;

	private Material mat;

	private MeshFilter mesh;

	private int[] shaderPropsID;

	private Vector4[] shaderProps;

	private int curProp;

	private float curTime;

	public GameObject shield;

	public bool CollisionEnter;
}
