/*
 * Destroys its own GameObject once more than 1.3 seconds have built up from the game manager's
 * delta time.
 */
using DG.Tweening;
using UnityEngine;

public class PRIVORAYellowCard : MonoBehaviour {
    protected float delay = 1.3f;
    float detal = 0;
	// Update is called once per frame
	void Update () {
        detal = detal + DFCGM.current.deltaTime;
        if (detal > delay)
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
