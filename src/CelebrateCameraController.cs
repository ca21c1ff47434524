/*
 * Plays a celebration camera move through its Animator by giving one chosen animator layer full
 * weight, and sets the field of view back to 60 on every LateUpdate.
 */
using UnityEngine;

/// <summary>
/// 庆贺视角
/// </summary>
public class CelebrateCameraController : CameraBaseController
{
	private Baller shooter_;

	private Animator ani;
	private Camera cam;
	private int layerIndex_;

	public override void correctCamera()
	{
	}

	void Start()
	{
		this.ani = GetComponent<Animator>();

		cam = GetComponent<Camera>();
	}

	public void setLayerIndex(int index)
	{
		this.layerIndex_ = index;
	}

	public void setMove()
	{
		Move(0);
	}
	void Move(int par)
	{
		this.ani.enabled = true;
		// Layer 0 is the base layer; any other index sets layer 0 to zero so only the chosen layer
		// drives the camera.
		if(this.layerIndex_ != 0)
		{
			this.ani.SetLayerWeight(0,0);
			this.ani.SetLayerWeight(layerIndex_,1);
		}
		else
		{
			this.ani.SetLayerWeight(0,1);

		}
	}

	void LateUpdate()
	{
		cam.fieldOfView = 60;
	}
}
