/*
 * Destroys its own game object 1.3 seconds after Start, through a coroutine that waits for the
 * delay and then calls DestroyImmediate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAFirstHalfStart : MonoBehaviour
{
    protected float delay = 1.3f;

    void Start()
    {
        StartCoroutine(closeSelf());
    } 
    
    IEnumerator closeSelf()
    {
        yield return new WaitForSeconds(delay);
        DestroyImmediate(gameObject);
    }
    
}
