/*
 * Drives the PK match button: a click checks that PK matches are open and that the club level is
 * high enough, then opens the PK board and records it as the last shown board. On enable, the lock
 * icon reflects the same two conditions, and the red dot follows the global PK flag each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnPKMath : CCButtonClickBehaviour
{
    public Image redImage;
    public GameObject GuideFX;
    public Animator pveAnimotor;

    public GameObject trail;

    public Image DoubleDrop;

    public GameObject suo_;

    protected override IEnumerator SyncClick()
    {
        // The open check runs first, so a closed feature shows its notice even when the level is
        // also too low.
        if (!GM.current.playerClub.pkMatchOpenState)
        {
            CMM.current.ui.showSingletonMessage(l.localize("PK赛暂未开启"), 1.5f);
            yield break;
        }
        if (GM.current.playerClub.level < GM.current.playerClub.pkMatchLevel)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("俱乐部达到{0}级开启PK赛"), GM.current.playerClub.pkMatchLevel), 1.5f);
            yield break;
        }
        CMM.current.ui.showScale<PKMatchBorad>();
        GM.current.lastShowBoard = "PKMatchBorad";
        yield return new WaitForEndOfFrame();
    }

    void OnEnable()
    {
        DoubleDrop.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false); //因为是单例界面 所以不能每次打开都要加载，所以才用了以下的这个东西的

        suo_.SetActive(GM.current.playerClub.level < GM.current.playerClub.pkMatchLevel || !GM.current.playerClub.pkMatchOpenState);
    }

    void Update()
    {
        // The flag is mirrored rather than consumed, so the dot also turns off when the flag
        // clears.
        if (CCGlobalVariable.notifyPKMatch != redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(CCGlobalVariable.notifyPKMatch);
        }
    }

    public void showFirstFx()
    {
        StartCoroutine(ShowFx());
    }

    IEnumerator ShowFx()
    {


        yield return new WaitForSeconds(1);
        if (GuideFX != null)
            GuideFX.SetActive(true);

        yield return new WaitForFixedUpdate();
    }
}
