/*
 * display only waits until the end of the frame; Start does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIBackground : MonoBehaviour
{
    void Start()
    {
    }

    public IEnumerator display()
    {
        yield return new WaitForEndOfFrame();


    }
}
