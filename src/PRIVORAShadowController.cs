using UnityEngine;

public class PRIVORAShadowController : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
		// Keeps x and z but pins height at 0.1, just above ground.
		base.transform.position = new Vector3(base.transform.position.x, 0.1f, base.transform.position.z);
		// Faces one of two fixed ways, chosen from the parent's local y angle.
		base.transform.rotation = Quaternion.Euler((base.transform.parent.localRotation.eulerAngles.y < 0f) ? Vector3.zero : (Vector3.up * 180f));
	}
}
