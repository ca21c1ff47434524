/*
 * Shows a floating name label over the team A player that a joystick drag is aiming at, and pins
 * it to the screen edge when that player is off screen. Start builds one label per team A player
 * once the team is filled in. During normal play while the joystick is dragged, Update runs
 * findOnDragNextballer each frame to pick the target and publish it to
 * PRIVORACoreGameManager.current. It then shows only the matching label and moves it. The
 * coroutine and Update share finalBaller, and Update reads joystickChangingBaller right after
 * starting the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IFix;
using DG.Tweening;
using LitJson;
using UnityEngine.UI;


public class PRIVORADisplayNextballerInfo : MonoBehaviour
{
	List<PRIVORABaller> ballerList_;

	/// <summary>
	/// Labels in creation order. Null players are skipped, so an index here need not match the
	/// player's index in the team array.
	/// </summary>
	List<PRIVORAJoystickDragNextballer> nameList_ = new List<PRIVORAJoystickDragNextballer>();

	/// <summary>
	/// Set by the coroutine, then overwritten by Update in the same frame; null means no label is
	/// shown.
	/// </summary>
	PRIVORABaller finalBaller;
	/// <summary>
	/// Index into nameList_ of the label last made visible; it keeps its old value in frames where
	/// no label matches.
	/// </summary>
	int flagOfFinalBaller;

	IEnumerator Start()
	{
		// The label set is built only once, so it waits until the team has players; players added
		// afterwards get no label.
		while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0)
			yield return new WaitForEndOfFrame();

		var go = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORAJoystickDragNextballer");

		ballerList_ = new List<PRIVORABaller>();
		ballerList_.AddRange(PRIVORACoreGameManager.current.teamA.ballers);
        for (int i1 = 0, len1 = ballerList_.Count; i1 < len1; i1++)
        {
            var i = ballerList_[i1];
			if (i)
			{
				var g = Instantiate(go);
				g.name = i.name;
				g.transform.SetParent(transform, false);
				var nameGo = g.GetComponent<PRIVORAJoystickDragNextballer>();
				nameGo.setNameText(i.data.name);

				nameList_.Add(nameGo);
			}
		}
    }

    void Update()
    {
		if (PRIVORACoreGameManager.current.switchCameras == null)
			return;

		if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
		{
            for (int i1 = 0, len1 = nameList_.Count; i1 < len1; i1++)
            {
                var item = nameList_[i1];
				if (item.gameObject.activeSelf)
					item.gameObject.SetActive(false);
			}
			return;
		}


		if (PRIVORACoreGameManager.current.isJoystickOnDrag || PRIVORACoreGameManager.current.isJoystickChangeOnDrag)
		{
			// The coroutine yields only while the team is empty, so it normally runs to its end
			// inside this call, and joystickChangingBaller below already holds this frame's pick.
			StartCoroutine(findOnDragNextballer());

			// A pass drag never shows a label here; only a change drag shows
			// joystickChangingBaller.
			if (PRIVORACoreGameManager.current.isJoystickOnDrag)
				finalBaller = null;
			else if (PRIVORACoreGameManager.current.isJoystickChangeOnDrag)
				finalBaller = PRIVORACoreGameManager.current.joystickChangingBaller;
			else
				finalBaller = null;

            for (int i1 = 0, len1 = nameList_.Count; i1 < len1; i1++)
            {
                var item = nameList_[i1];
				// Labels are matched by display name, so two players with the same data.name would
				// both be shown, and flagOfFinalBaller ends on the later one.
				if (item != null && finalBaller != null && item.getName() != finalBaller.data.name)
				{
					item.gameObject.SetActive(false);
				}
				else if (finalBaller == null)
				{
					item.gameObject.SetActive(false);
				}
				else
				{
					flagOfFinalBaller = i1;
					item.gameObject.SetActive(true);
				}
			}

			if (finalBaller != null)
			{
				// The label anchor sits 0.45 units above the head transform.
				var v = PRIVORACoreGameManager.current.convertToCanvasPosition(finalBaller.headTranform.position + Vector3.up * 0.45f);
				var manPos = PRIVORACoreGameManager.current.convertToCanvasPosition(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position);
				var ballerPos = PRIVORACoreGameManager.current.convertToCanvasPosition(finalBaller.transform.position);

				// Edge clamping is decided by the player's root position, not by the head point.
				if ((ballerPos.x < 0) || (ballerPos.x > Screen.width) || (ballerPos.y < 0) || (ballerPos.y > Screen.height))
				{
					manPos.z = 0f;
					ballerPos.z = 0f;

					// These vectors point from the holder to the corners (0,H), (0,0), (W,0) and
					// (W,H) in that order. Each is measured from the +x axis, and the two y=0
					// corners are negated to match the signed target angle, which holds while the
					// holder is on screen.
					var standardCrossVector = new Vector3(1, 0, 0);
					var upVector = new Vector3(0, Screen.height, 0) - manPos;
					var botVector = Vector3.zero - manPos;
					var leftVector = new Vector3(Screen.width, 0, 0) - manPos;
					var rightUpVector = new Vector3(Screen.width, Screen.height, 0) - manPos;
					var fromManToBallerVector = ballerPos - manPos;

					float standardCrossAngle = Vector3.Angle(standardCrossVector, fromManToBallerVector);
					if (fromManToBallerVector.y < 0)
						standardCrossAngle = -standardCrossAngle;

					var upAngle = Vector3.Angle(upVector, standardCrossVector);
					var botAngle = -(Vector3.Angle(botVector, standardCrossVector));
					var leftAngle = -(Vector3.Angle(leftVector, standardCrossVector));
					var rightUpAngle = Vector3.Angle(rightUpVector, standardCrossVector);

					Vector3 newV = Vector3.zero;

					// Picks the edge crossed by the ray from holder to target, fixes one
					// coordinate 20 px inside it and solves the other from the line. Example: on a
					// 1000x500 screen with the holder at (500,250) and the target at (1500,250),
					// angle 0 lies between -26.6 and 26.6, so the right-edge branch gives
					// (980,250).
					if (standardCrossAngle > upAngle || standardCrossAngle < botAngle)
					{
						newV.x = 20;
						newV.y = (newV.x - manPos.x) / (ballerPos.x - manPos.x) * (ballerPos.y - manPos.y) + manPos.y;
					}
					else if (standardCrossAngle >= botAngle && standardCrossAngle < leftAngle)
					{
						newV.y = 20;
						newV.x = (newV.y - manPos.y) / (ballerPos.y - manPos.y) * (ballerPos.x - manPos.x) + manPos.x;
					}
					else if (standardCrossAngle >= leftAngle && standardCrossAngle < rightUpAngle)
					{
						newV.x = Screen.width - 20;
						newV.y = (newV.x - manPos.x) / (ballerPos.x - manPos.x) * (ballerPos.y - manPos.y) + manPos.y;
					}
					else
					{
						newV.y = Screen.height - 20;
						newV.x = (newV.y - manPos.y) / (ballerPos.y - manPos.y) * (ballerPos.x - manPos.x) + manPos.x;
					}

					v = newV;
				}

				// Converts the chosen screen point into a world position in the label's canvas
				// space.
				var pos = CMM.current.ui.getWoldPosFromScreen(v, nameList_[flagOfFinalBaller].rectTrans);

				// Within a squared distance of 4 the label moves halfway each frame to smooth it;
				// larger moves snap straight there.
				if ((pos - nameList_[flagOfFinalBaller].transform.position).sqrMagnitude < 4)
				{
					pos = Vector3.Slerp(nameList_[flagOfFinalBaller].transform.position, pos, 0.5f);
				}

				nameList_[flagOfFinalBaller].transform.position = pos;
			}
		}
		else
		{
            // With no drag active, every label is hidden.
            for (int i1 = 0, len1 = nameList_.Count; i1 < len1; i1++)
                nameList_[i1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the foot of the perpendicular from B onto the line through A along ADir, with k =
    /// dot(ADir, B-A) / |ADir|². Example: A=(0,0,0), ADir=(2,0,0), B=(3,4,0) gives k1=6, k2=4,
    /// k=1.5 and the point (3,0,0). ADir must be non-zero, else the division gives a non-finite k.
    /// </summary>
    protected Vector3 getCrossPoint(Vector3 A, Vector3 ADir, Vector3 B)
    {
        Vector3 w = B - A;
        float k1 = Vector3.Dot(ADir, w);
        float k2 = Vector3.Dot(ADir, ADir);

        float k = k1 / k2;
        return A + k * ADir;
    }

	/// <summary>
	/// Picks the nearest teammate lying within 30 degrees of the stick direction, measured on
	/// screen from the ball holder, and publishes it as pass receiver or switch target depending on
	/// team A's role.
	/// </summary>
	IEnumerator findOnDragNextballer()
	{
		while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0)
			yield return new WaitForEndOfFrame();

		List<PRIVORABaller> ballerList = new List<PRIVORABaller>();
		ballerList.AddRange(PRIVORACoreGameManager.current.teamA.ballers);

		// Attacking uses the main joystick values, defending uses the change-joystick values.
		Vector3 standardVector = new Vector3(PRIVORACoreGameManager.current.useForJoystickValueX, PRIVORACoreGameManager.current.useForJoystickValueY, 0);

		if (PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentDefensingTeam)
			standardVector = new Vector3(PRIVORACoreGameManager.current.useForJoystickChangeValueX, PRIVORACoreGameManager.current.useForJoystickChangeValueY, 0);

		
		var ballerInAreaList = new List<PRIVORABallerInArea>();
		var ballerOutAreaList = new List<PRIVORABallerInArea>();
        for (int i1 = 0, len1 = ballerList.Count; i1 < len1; i1++)
        {
            // The holder is excluded, and with no holder nobody qualifies, so finalBaller becomes
            // null.
            if (PRIVORACoreGameManager.current.lastHoldingBaller != ballerList[i1] && PRIVORACoreGameManager.current.lastHoldingBaller != null)
			{
				var standardVector2 = PRIVORACoreGameManager.current.switchCameras.current.WorldToScreenPoint(ballerList[i1].transform.position);
				// A point behind camera "F" projects mirrored, so the whole vector is negated to
				// keep its direction usable.
				if (standardVector2.z < 0 && PRIVORACoreGameManager.current.switchCameras.current.name == "F")
					standardVector2 = standardVector2 * -1;

				standardVector2.z = 0;
				var human = PRIVORACoreGameManager.current.switchCameras.current.WorldToScreenPoint(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position);
				human.z = 0;
				var standardVector3 = standardVector2 - human;

				standardVector3.z = 0;
				// Vector3.Angle is unsigned, so the 30-degree cone spans both sides of the stick
				// direction.
				float vectorAngle = Vector3.Angle(standardVector, standardVector3);
				
				if (vectorAngle <= 30)
				{
					var addItem = new PRIVORABallerInArea();
					addItem.baller = ballerList[i1];
					addItem.angle = vectorAngle;
					addItem.distance = Vector3.Distance(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position, ballerList[i1].transform.position);
					ballerInAreaList.Add(addItem);
				}
				if (vectorAngle > 30 && vectorAngle <= 45)
				{
					var addItem = new PRIVORABallerInArea();
					addItem.baller = ballerList[i1];
					addItem.angle = vectorAngle;
					addItem.distance = Vector3.Distance(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position, ballerList[i1].transform.position);
					ballerOutAreaList.Add(addItem);
				}
			}
		}
		
		var _currentBallerInCircle = ballerInAreaList.ToArray();
		var _currentBallerOutCircle = ballerOutAreaList.ToArray();

		// Candidates are sorted by world distance, not angle, so a closer player at 29 degrees
		// beats a farther one at 1 degree.
		var _newBallerInCircle = _currentBallerInCircle.OrderBy(a => a.distance).ToArray();

		// The length check runs first, so lastHoldingBaller is read only when a candidate exists.
		// The nearest candidate must be strictly closer than currentMaxPasserDistance, else no
		// target is picked.
		if (_newBallerInCircle.Length != 0 && PRIVORACoreGameManager.current.lastHoldingBaller.realData.currentMaxPasserDistance > (_newBallerInCircle[0].distance))
			finalBaller = _newBallerInCircle[0].baller;
		else
			finalBaller = null;

		// Sets one of the two manager fields and clears the other; if team A is neither attacking
		// nor defending, both keep their old values.
		if (PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentAttackingTeam)
		{
			PRIVORACoreGameManager.current.joystickReceivingBaller = finalBaller;
			PRIVORACoreGameManager.current.joystickChangingBaller = null;
		}
		else if (PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentDefensingTeam)
		{
			PRIVORACoreGameManager.current.joystickChangingBaller = finalBaller;
			PRIVORACoreGameManager.current.joystickReceivingBaller = null;
		}
	}
}
