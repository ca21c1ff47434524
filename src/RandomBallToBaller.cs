/*
 * When resetBall is set, places the ball at a random spot 6 units up and launches it toward
 * lastHoldingBaller, scaled by factorDelta. Once the ball sinks to 0.3 or lower, it waits one
 * second and relaunches.
 */
using UnityEngine;
using System.Collections;

public class RandomBallToBaller : MonoBehaviour {

	public bool resetBall= false;

    [Range(1f, 2f)]
    public float factorDelta = 1f;

	private bool reseting_ = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(resetBall){		

			Vector3 randomPos = new Vector3( Random.Range(-10f,10f),6f, Random.Range(-10f,10f));

			Vector3 dest = CoreGameManager.current.lastHoldingBaller.transform.position;
            //因为自身有高度所以一开始的方向是不对的
            Vector3 direction = dest - randomPos + Vector3.up * 3;
			direction *= (factorDelta);


			transform.position = randomPos;
			GetComponent<Rigidbody>().velocity = direction;

            resetBall = false;
		}

        //漏网之鱼Check
        if (transform.position.y < 0)
        {
            // A ball below ground is stopped and lifted to 0.3, so the next frame starts the
            // delayed reset.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            transform.position = new Vector3(transform.position.x
                , 0.3f, transform.position.z);
        }
        else if (!reseting_ && (transform.position.y <= 0.3f))
        {
            StartCoroutine(delayReset());
            // This must follow StartCoroutine, because the coroutine checks reseting_ before its
            // first yield and would exit at once if the flag were already true.
            reseting_ = true;
        }
      
	}


	IEnumerator delayReset(){
        if (!reseting_)
        {
            yield return new WaitForSeconds(1);
            resetBall = true;
            reseting_ = false;
        }
    }

}
