/*
 * Shows the pass-success count during the 3-person and 2-person pass training states. It redraws
 * only when the manager's count changes, and each redraw pulses the label's scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPassSuccesText : MonoBehaviour {
    private Text passSuccesText;
    private Image passSuccesImg;
    private int passSuccesCount;

    private void Awake()
    {
        // Starting at -1 makes the first comparison in Update differ from a manager count of 0, so
        // the label gets drawn.
        passSuccesCount = -1;
        passSuccesText = GetComponentInChildren<Text>();
        passSuccesImg = GetComponent<Image>();
    }

    private void Start()
    {
        if (passSuccesText != null) { 
            passSuccesText.text = "";
            passSuccesImg.enabled = false;
        }
    }

    private void Update()
    {
        // In this mode Update returns before any drawing, so the label stays as Start left it.
        if (DFCGM.current.PRIVORAPlayerClub.is2PersonPassSuYaLeiSiPassToMeiXi())
        {
            return;
        }
        else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass)
        {
            if (passSuccesCount != PRIVORACoreGameManager.current.passSuccesCount)
            {
                passSuccesCount = PRIVORACoreGameManager.current.passSuccesCount;
                if (passSuccesText != null)
                {
                    // The total shown is fixed at 3 in both training states.
                    passSuccesText.text = "传球成功 " + passSuccesCount + " / 3 次";
                    passSuccesImg.enabled = true;
                    // Scales to 1.1 and then back to 1 on each count change.
                    passSuccesText.transform.runActions
                        (new CCScaleTo(1.1f, 0.25f)
                        , new CCScaleTo(1f, 0.1f));
                }
            }
        }
    }
}
