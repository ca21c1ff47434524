/*
 * Waits frame by frame until this object sits under a parent that has a Baller component. It then
 * remembers that parent, moves itself under GM.current and sets a fixed world rotation from
 * rotation. After that it copies the former parent's position every frame, so it follows the
 * baller but keeps its own rotation.
 */
using System.Collections;
using UnityEngine;

public class YiFuDangGuan : MonoBehaviour
{
	private void OnEnable()
	{
		base.StartCoroutine(this.init());
	}

	private IEnumerator init()
	{
		while (!base.transform.parent || !base.transform.parent.GetComponent<Baller>())
		{
			yield return new WaitForEndOfFrame();
		}
		this.trans = base.transform;
		this.parent = base.transform.parent.transform;
		this.trans.SetParent(GM.current.transform);
		this.trans.rotation = Quaternion.Euler(this.rotation);
		yield break;
	}

	private void Update()
	{
		if (this.parent)
		{
			this.trans.position = this.parent.transform.position;
		}
	}

	public Transform parent;

	public Transform trans;

	public Vector3 rotation;
}
