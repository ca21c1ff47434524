/*
 * Destroys its own game object once delay seconds have passed, starting the wait from Start in a
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class FirstHalfStart : MonoBehaviour
{
    protected float delay = 1.3f;

    void Start()
    {
        StartCoroutine(closeSelf());
    }

    IEnumerator closeSelf()
    {
        yield return new WaitForSeconds(delay);

        DestroyImmediate(this.gameObject);
    }
}
