/*
 * Unity component whose Start and Update hooks do no work.
 */
using UnityEngine;

public class GameBall : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	}
}
