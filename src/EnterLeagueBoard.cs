/*
 * Shows a victory board: it plays a sound, shows the player club's badge and, on confirm, syncs
 * guide progress with the server before closing itself. Start wires the buttons and hides the
 * share controls, and sureClick runs the guide coroutine. shareButton_click and waitForScreenShot
 * work as a pair: the first swaps the buttons for the logo, and the second puts them back and
 * opens ShareChooseSceneBoard.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnterLeagueBoard : MonoBehaviour
{

	[SerializeField]
	protected Image clubImg_;

	[SerializeField]
	private Button showOffBtn_;

	[SerializeField]
	private Button sureBtn_;

	[SerializeField]
	protected Image logoImage_;

    [SerializeField]
    protected Button shareButton_;

    void Start()
    {
		CMM.current.playSoundEffect("Audio/gameOverVictory");
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        sureBtn_.onClick.AddListener(sureClick);

        // The club's badgeId selects a ClubTeamLogo entity, whose resType and resId then choose
        // the sprite.
        ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        clubImg_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
    }

    void sureClick()
    {
        StartCoroutine(guide());
    }

    IEnumerator guide()
    {
        var sync = new GFDataCenter.GuideNotForceWrapper() { guideIds = "5140,5141" };
        yield return StartCoroutine(sync.sync());

        // On a server error the coroutine stops before syncToMemory and CCClose, so the board
        // stays open and confirm can be pressed again.
        if (sync.hasServerError)
            yield break;

        sync.syncToMemory();

        // Guide data is written to memory before closing, so the closed board never leaves the
        // synced state unapplied.
        UIExtend.CCClose(transform, true);
    }

    private void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (sureBtn_.gameObject.activeSelf)
        {
            sureBtn_.gameObject.SetActive(false);
        }
    }

    IEnumerator waitForScreenShot()
    {
        // The controls keep the layout shareButton_click set until 0.2 plus 1.5 seconds have
        // passed.
        yield return new WaitForSeconds(0.2f);

        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);

        yield return new WaitForSeconds(1.5f);

        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!sureBtn_.gameObject.activeSelf)
        {
            sureBtn_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
