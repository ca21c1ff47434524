/*
 * Drives the golden-awards match button, which opens at club level 8. OnEnable resets the red dot
 * and double-drop badge and sets the lock and guide effect. Update mirrors notifyGoldMatch onto
 * the dot and opens a one-time guide dialog for guide 801, and the click opens GoldenAwardsBoard.
 * showFirstFx re-shows the guide effect one second after it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class BtnWarmUp : CCButtonClickBehaviour
{
    public Image redImage;
    public GameObject GuideFX;

    public Animator pveAnimotor;
    public GameObject trail;
    public Image DoubleDrop;
    public GameObject suo_;

    protected override IEnumerator SyncClick()
    {
        // Levels 1 to 7 are locked; the same bound drives the lock overlay in OnEnable.
        if (GM.current.playerClub.level <= 7)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到8级后开放此功能"), 1.5f);
            yield break;
        }

        if (GuideFX != null)
        {
            GuideFX.SetActive(false);
        }
        // The reset comes first so the name assigned next is what remains afterwards.
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "GoldenAwardsBoard";  // 正式和测试给防止服务器网络不好可能存在的影响加上的
        CMM.current.ui.showScale<GoldenAwardsBoard>();
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable()
    {
        DoubleDrop.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false);
        // The guide effect is shown while guide 801 is needed and 802 is not.
        if (GM.current.playerClub.needGuide(801) && !GM.current.playerClub.needGuide(802))
        {
            if (GuideFX != null)
                GuideFX.SetActive(true);
        }

        if (GM.current.playerClub.level <= 7)
        {
            suo_.SetActive(true);
        }
        else
        {
            suo_.SetActive(false);
        }
    }

    private void Update()
    {
        // LockNoForceGuide is set before the dialog opens, so later frames skip this branch while
        // the lock holds.
        if (GM.current.playerClub.isHuangJinSaiOpen() && !GM.current.playerClub.LoadingBusy && !GM.current.playerClub.LockNoForceGuide)
        {
            GM.current.playerClub.LockNoForceGuide = true;
            GuideCommunitySpeak board = CMM.current.ui.show<GuideCommunitySpeak>();
            board.loadData(new int[] { 801 });
            board.btnWarmUp = this;
        }

        if (CCGlobalVariable.notifyGoldMatch != redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(CCGlobalVariable.notifyGoldMatch);
        }

        if (DoubleDrop.enabled && CCGlobalVariable.notifyDoubleGoldenAwards)
        {
            DoubleDrop.gameObject.SetActive(true);
        }
    }

    public void showFirstFx()
    {
        StartCoroutine(ShowFx());
    }

    IEnumerator ShowFx()
    {
        yield return new WaitForSeconds(1f);
        if (GuideFX != null)
        {
            GuideFX.SetActive(true);
        }
        yield return new WaitForFixedUpdate();
    }
}
