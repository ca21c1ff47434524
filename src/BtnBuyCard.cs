/*
 * Card-draw button: a click opens the draw board only while needGuide(204) holds, and Update
 * lights a red dot from a global draw notice or the card red-point flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnBuyCard : CCButtonClickBehaviour {

    [SerializeField] private Image redImage;

    protected override IEnumerator SyncClick()
    {
        if (GM.current.playerClub.needGuide(204))
        {
            CMM.current.ui.showScale<DrawBoard>();
            yield return new WaitForEndOfFrame();
        }
    }

    // Update is called once per frame
    void Update () {
        if (CCGlobalVariable.notifyDrawCard || GM.current.playerClub.allCardsRedPoint)
        {
            redImage.gameObject.SetActive(true);
            // The global notice is cleared once it has lit the dot, and OnEnable is the only place
            // that hides the dot again.
            CCGlobalVariable.notifyDrawCard = false;
        }
	}
    void OnEnable()
    {
        redImage.gameObject.SetActive(false);
    }
}
