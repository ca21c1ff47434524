/*
 * Logging experiment on coroutine timing. The first FixedUpdate starts a nested coroutine that
 * logs around three WaitForFixedUpdate yields, and FixedUpdate keeps logging each physics step
 * until that loop sets end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TestYieldReturn : MonoBehaviour
{

    bool busy = false;
    // Use this for initialization
    void Start()
    {

    }

    IEnumerator test()
    {
        busy = true;

        Debug.Log("test:" + busy);
        // Yielding a started coroutine suspends test until test1 has finished its one-second wait.
        yield return StartCoroutine(test1());

        Debug.Log("test:" + busy);
        busy = false;
        Debug.Log("test:" + busy);
    }

    private IEnumerator test1()
    {
        Debug.Log("test-1:" + busy);
        yield return new WaitForSeconds(1);
        Debug.Log("test-1:" + busy);
    }

    bool startddd = false;

    bool end = false;
    void FixedUpdate()
    {
        if (end)
        {
            return;
        }
        Debug.Log("FixedUpdate start");
        if (!startddd)
        {
            StartCoroutine(testWhile1());

            startddd = true;
        }

        Debug.Log("FixedUpdate end");
    }
    private IEnumerator testWhile1()
    {
        yield return StartCoroutine(testWhile());
    }
    private IEnumerator testWhile()
    {
        int i = 0;
        while (true)
        {
            // The post-increment compares the old value: i = 0, 1 and 2 run the loop body, and i =
            // 3 sets end and stops.
            if (i++ > 2)
            {
                end = true;
                break;
            }
            Debug.Log("-----testWhile start");
            yield return new WaitForFixedUpdate();
            Debug.Log("testWhile end------");
        }
    }
}
