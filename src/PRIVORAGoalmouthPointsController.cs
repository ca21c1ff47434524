/*
 * Gives the core game manager twelve transforms placed in the scene: four goal-mouth points on
 * each side plus an upper and a bottom corner on each side. In Awake the component registers
 * itself on PRIVORACoreGameManager.current, so that manager must already exist when this Awake
 * runs. Each getter returns its serialized Transform as it stands, which is null if nothing was
 * assigned in the inspector.
 */
using UnityEngine;

public class PRIVORAGoalmouthPointsController : MonoBehaviour
{
	[SerializeField]
	private Transform leftMouthPoint1;

	[SerializeField]
	private Transform leftMouthPoint2;

	[SerializeField]
	private Transform leftMouthPoint3;

	[SerializeField]
	private Transform leftMouthPoint4;

	[SerializeField]
	private Transform rightMouthPoint1;

	[SerializeField]
	private Transform rightMouthPoint2;

	[SerializeField]
	private Transform rightMouthPoint3;

	[SerializeField]
	private Transform rightMouthPoint4;

	[SerializeField]
	private Transform leftCornerUP;

	[SerializeField]
	private Transform leftCornerBottom;

	[SerializeField]
	private Transform rightCornerUP;

	[SerializeField]
	private Transform rightCornerBottom;

	private void Awake()
	{
		// Each instance's Awake overwrites this field, so the last instance to wake is the one the
		// manager uses.
		PRIVORACoreGameManager.current.goalmouthPointsController = this;
	}

	public Transform getLeftMouthPoint1()
	{
		return this.leftMouthPoint1;
	}

	public Transform getLeftMouthPoint2()
	{
		return this.leftMouthPoint2;
	}

	public Transform getLeftMouthPoint3()
	{
		return this.leftMouthPoint3;
	}

	public Transform getLeftMouthPoint4()
	{
		return this.leftMouthPoint4;
	}

	public Transform getRightMouthPoint1()
	{
		return this.rightMouthPoint1;
	}

	public Transform getRightMouthPoint2()
	{
		return this.rightMouthPoint2;
	}

	public Transform getRightMouthPoint3()
	{
		return this.rightMouthPoint3;
	}

	public Transform getRightMouthPoint4()
	{
		return this.rightMouthPoint4;
	}

	public Transform getLeftCornerUP()
	{
		return this.leftCornerUP;
	}

	public Transform getLeftCornerBottom()
	{
		return this.leftCornerBottom;
	}

	public Transform getRightCornerUP()
	{
		return this.rightCornerUP;
	}

	public Transform getRightCornerBottom()
	{
		return this.rightCornerBottom;
	}
}
