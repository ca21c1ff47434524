/*
 * Turns off its own game object after a delay; Init_Start starts the timing coroutine, with a
 * default of one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DFCFX : MonoBehaviour
{
    public void Init_Start(float waitTime =1f)
    {
        StartCoroutine(closeEffect(waitTime));
    }

    IEnumerator closeEffect(float del)
    {
        yield return new WaitForSeconds(del);
        gameObject.SetActive(false);
    }

}
