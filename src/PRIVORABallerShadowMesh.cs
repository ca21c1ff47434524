/*
 * Each frame, after movement, moves this shadow under the assigned baller at ground height and
 * sets one of two fixed rotations, chosen by match type.
 */
using UnityEngine;

public class PRIVORABallerShadowMesh : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private PRIVORABaller currentBaller;

	public void loadData(PRIVORABaller baller)
	{
		// Until this is called, LateUpdate returns early and the shadow stays where it is.
		this.currentBaller = baller;
	}

	private void LateUpdate()
	{
		// A missing or inactive baller leaves the shadow at its last pose.
		if (this.currentBaller == null || !this.currentBaller.gameObject.activeSelf)
		{
			return;
		}
		if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
		{
			Vector3 position = this.currentBaller.transform.TransformPoint(Vector3.zero);
			position.y = 0f;
			base.transform.position = position;
			base.transform.rotation = Quaternion.Euler(-90f, 241.2482f, 0f);
		}
		else
		{
			Vector3 position2 = this.currentBaller.transform.TransformPoint(Vector3.zero);
			position2.y = 0f;
			base.transform.position = position2;
			base.transform.rotation = Quaternion.Euler(-90f, -69.5318f, 0f);
		}
	}
}
