/*
 * Hides its GameObject after a delay: Init_Start starts a coroutine that waits waitTime scaled
 * seconds, then deactivates the object instead of destroying it.
 */
using UnityEngine;
using System.Collections;
[IFix.Patch]
public class CCFX : MonoBehaviour
{
    public void Init_Start(float waitTime = 1f)
    {
        StartCoroutine(closeEffect(waitTime));
    }

    private IEnumerator closeEffect(float del)
    {
        yield return new WaitForSeconds(del);
        gameObject.SetActive(false);
    }
}
