/*
 * Holds a record of a baller with an angle and a distance, and a pass AI driven by the on-screen
 * joystick. think accepts a pass only when the manager's joystick flag is set, and it clears that
 * flag. findPassedBaller takes and clears the receiver the manager stored. When there is no
 * receiver, GenerateBallNewPosition turns the joystick offset into a ground point and puts the
 * ball 15 to 19 units from the passer in that direction.
 */
using UnityEngine;

public class PRIVORABallerInArea
{
	/// <summary>
	/// 身体.
	/// </summary>
	public PRIVORABaller baller;
	/// <summary>
	/// 角度.
	/// </summary>
	public float angle;
	/// <summary>
	/// 距离.
	/// </summary>
	public float distance;
} // public class PRIVORABallerInArea
//使用虚拟摇杆传球AI
public class PRIVORAPassUseJoystickAI : PRIVORAPassAI{
	/// <summary>
	/// X微调的量.
	/// </summary>
	protected float useForJoystickValueX_ = 0;
	/// <summary>
	/// Y微调的量.
	/// </summary>
	protected float useForJoystickValueY_ = 0;
    // 初始化
    public PRIVORAPassUseJoystickAI() {
        param    = PRIVORAAnimatorParam.Pass;
        priority = DFCAIPriority.Immediately;
        colorButton = 1;
        type = DFCAIType.Joystick;
    }

    // 判断传球是否生效
    protected override bool think(PRIVORABaller baller) {	
		// Reading and clearing the flag together means one set flag allows only one accepted think
		// call.
		if(PRIVORACoreGameManager.current.isUseJoystickMove){
            PRIVORACoreGameManager.current.isUseJoystickMove = false;
			return true;
		}
		 return false;
    } // protected override bool think(PRIVORABaller baller) {
    
    //查找能够被pass的队员
    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller) {
        PRIVORABaller joystickReceivingBaller = PRIVORACoreGameManager.current.joystickReceivingBaller;
		// Cleared after it is read so the same receiver is not handed to a later pass.
		PRIVORACoreGameManager.current.joystickReceivingBaller = null;
		return joystickReceivingBaller;
    } // protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller) {
    
    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller) {
		if (nextBaller == null) {
			Vector3 ballNewPosition = Vector3.zero;
			useForJoystickValueX_ = PRIVORACoreGameManager.current.useForJoystickValueX;
			useForJoystickValueY_ = PRIVORACoreGameManager.current.useForJoystickValueY;
			//1.先计算球员坐标在屏幕空间内的坐标
			Camera playerCamera = PRIVORACoreGameManager.current.switchCameras.current;
			Vector3 playerScreenSpacePos = PRIVORACoreGameManager.current.switchCameras.current.WorldToScreenPoint (currentBaller.transform.position);
			// The joystick values are added as an offset to the passer's screen position before it
			// is mapped back into the world.
			playerScreenSpacePos = playerScreenSpacePos + new Vector3 (useForJoystickValueX_, useForJoystickValueY_, 0);
			// For ScreenToWorldPoint, z is the depth from the camera, and any positive depth gives
			// a point on the same camera ray.
			playerScreenSpacePos.z = 500;
			//2.然后在该坐标基础上加入虚拟摇杆反馈的坐标，屏幕空间z值给500
			Vector3 target = playerCamera.ScreenToWorldPoint(playerScreenSpacePos);
			// 3.源球员和射线相交的空间:
			ballNewPosition.x = playerCamera.transform.position.x + (-playerCamera.transform.position.y) / (target.y-playerCamera.transform.position.y)*(target.x-playerCamera.transform.position.x);
			ballNewPosition.y = 0;
			ballNewPosition.z = playerCamera.transform.position.z + (-playerCamera.transform.position.y) / (target.y-playerCamera.transform.position.y)*(target.z-playerCamera.transform.position.z);

			// Only the direction to the ground point is kept. Int Random.Range excludes its max,
			// so the distance is 15 to 19 units.
			ballNewPosition = (ballNewPosition - currentBaller.transform.position).normalized * Random.Range (15, 20) + currentBaller.transform.position;
		
			// 最终确定的落点:
			return ballNewPosition;
		}
        // With a receiver chosen, the base class picks the landing point.
        return base.GenerateBallNewPosition(currentBaller, football, nextBaller);
    } // protected override Vector3 GenerateBallNewPosition(DFCB
    
} // public class PRIVORAPassUseJoystickAI : PRIVORAPassAI{
