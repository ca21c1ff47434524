/*
 * Each frame copies the football's world position into this renderer's material as the Ballvector
 * property, with w set to zero.
 */
using UnityEngine;

public class DFCqiuwangshader : MonoBehaviour
{
	public GameObject football;

	private void Start()
	{
	}

	private void Update()
	{
		float x = this.football.transform.position.x;
		float y = this.football.transform.position.y;
		float z = this.football.transform.position.z;
		base.GetComponent<Renderer>().material.SetVector("Ballvector", new Vector4(x, y, z, 0));
	}
}
