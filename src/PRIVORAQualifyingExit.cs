/*
 * Drives a leave button with a three-second countdown on its label that clicks itself when the
 * count reaches zero. A click shows the loading board and, after 0.7 seconds, loads the community
 * scene. Start resets the time scale and clears startGameTime. A separate force-quit path sends
 * the match type and round to the server, writes the result to memory, and leaves the match only
 * when the server reports an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyingExit : MonoBehaviour
{
    [SerializeField]
    protected Button button;
    void Start()
    {
        button.onClick.AddListener(click);
        // Restores normal time in case the match had changed it.
        Time.timeScale = 1;
        DFCGM.current.PRIVORAPlayerClub.startGameTime = false;
    }

    void click()
    {
        StartCoroutine(Onclick());
    }
    /// <summary>
    /// Counts down seconds from 3. For example, after 1.5 seconds detal is 1.5, so the label shows
    /// "(2)".
    /// </summary>
    float detal = 3;
    void Update()
    {
        // The countdown only advances while the button and its label exist.
        if (button != null && button.GetComponentInChildren<Text>() != null)
        {
            detal -= CMM.current.deltaTime;
            if (detal > 2)
            {
                button.GetComponentInChildren<Text>().text = DFCI.DFClocalize("确定") + "(3)";
            }
            else if (detal > 1)
            {
                button.GetComponentInChildren<Text>().text = DFCI.DFClocalize("确定") + "(2)";
            }
            else if (detal > 0)
            {
                button.GetComponentInChildren<Text>().text = DFCI.DFClocalize("确定") + "(1)";
            }
            else
            {
                // At zero Onclick starts once and Update stops running; the coroutine keeps going.
                click();
                enabled = false;
            }
        }
    }

    IEnumerator Onclick()
    {
        CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
        // The short wait lets the loading board appear before the scene load starts.
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
    }

    private void startQualifyingAwardResultPanel()
    {
        PRIVORACoreGameManager.current.SetLineupNewTacticsAttack();
        StartCoroutine(QualifyingResultPanel());
    }

    private IEnumerator QualifyingResultPanel()
    {
        var dCFforceQuitMatcWrapper = new DFCforceQuitMatchWrapper();
        dCFforceQuitMatcWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        dCFforceQuitMatcWrapper.round = DFCGM.current.PRIVORAPlayerClub.round;
        // Waits for the request to finish before reading hasServerError.
        yield return StartCoroutine(dCFforceQuitMatcWrapper.sync());
        if (dCFforceQuitMatcWrapper.hasServerError)
        {
            // Both branches write the result to memory; only the error branch leaves the scene.
            dCFforceQuitMatcWrapper.syncToMemory();
            CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
        }
        else
        {
            dCFforceQuitMatcWrapper.syncToMemory();

        }
    }
}
