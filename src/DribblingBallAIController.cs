/*
 * Once the match has started, marks every team B player as AI-busy and lines the players up in a
 * zigzag along the z axis.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DribblingBallAIController : MonoBehaviour {

	IEnumerator Start () {
		while(CoreGameManager.current.timeState == MatchTimeState.Unstarted) {
			yield return new WaitForEndOfFrame();
		}
		float x = 3;
		float y = 8;
		float z = -40;
		int count = 0;
		foreach(var baller in CoreGameManager.current.teamB.ballers) {
			baller.AIBusy = true;
			// Rows step by 8 along z starting at -40 (-40, -32, -24, ...). Every second player
			// moves 3 units left (count%4 == 1) or right (count%4 == 3); the rest stay on the
			// centre line.
			Vector3 to = Vector3.forward * z;
			int c = count % 4;
			if ( c == 1) {
				to += Vector3.left * x;
			} else if (c == 3) {
				to += Vector3.right * x;
			}
			baller.GetComponent<Rigidbody>().MovePosition(to);
			z += y;
			count ++;
		}
	}

	void Update () {
	}
}
