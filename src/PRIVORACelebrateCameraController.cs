/*
 * Celebration camera driven by its Animator: setLayerIndex stores a layer, and setMove enables the
 * Animator with that layer at full weight.
 */
using UnityEngine;

public class PRIVORACelebrateCameraController : PRIVORACameraBaseController
{
	private PRIVORABaller shooter_;

	private Animator ani;

	private Camera cam;

	private int layerIndex_;

	public override void correctCamera(){
	}

	private void Start()
	{
		ani = GetComponent<Animator>();
		cam = GetComponent<Camera>();
	}

	public void setLayerIndex(int index){
		layerIndex_ = index;
	}

	public void setMove(){
		Move (0);
	}
	private void Move(int par)
	{
		ani.enabled = true;
		// Index 0 keeps the base layer at full weight instead.
		if( layerIndex_ != 0){
			ani.SetLayerWeight(0, 0f);
			ani.SetLayerWeight(layerIndex_, 1f);
		}else{
			ani.SetLayerWeight(0, 1f);
		}
	}

	void LateUpdate ()
	{
	}
	
}
