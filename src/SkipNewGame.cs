/*
 * On button click, starts a coroutine that runs PRIVORAGuideNotForceWrapper's sync for a fixed
 * comma-separated list of guide ids and waits for it to finish. It calls syncToMemory only when
 * hasServerError is not set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkipNewGame : MonoBehaviour {
    
    // Use this for initialization
    void Start() {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    private void Click()
    {
        StartCoroutine(IEClick());
    }
    private IEnumerator IEClick()
    {
        var schemes = new PRIVORAGuideNotForceWrapper();
        schemes.guideIds = "1,10,20,100,101,102,103,200,201,202,203,204,205,206,207,300,301,302,303,304,400,401,500,501,502,503,504,505,506,600,601,602,700,800,801,900,901,902,903,904,1000,1001,1002,1003,1100,1101,1102,1103,10000,10001,10002,10003,10004";
        yield return StartCoroutine(schemes.sync());
        if (schemes.hasServerError)
        {
            yield break;
        }
        // Reached only without a server error, so a failed sync leaves memory untouched.
        schemes.syncToMemory();
        yield return new WaitForEndOfFrame();
    }
}
