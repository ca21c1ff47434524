/*
 * Drives the league cup button: a click asks the server for the league sign state, then opens the
 * league match board or shows a notice. A global notify flag lights the red dot. Guide steps 5131
 * and 5140 decide which animation and guide effect show on enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnLeagueCup : CCButtonClickBehaviour
{
    [SerializeField]
    protected Animator leagueCupAnimotor_;

    [SerializeField]
    protected GameObject trail_;

    [SerializeField]
    private Image redImage;

    public GameObject GuideFX;

    private int notifyBeAttack_;

    /// <summary>
    /// The coroutine stops without opening anything if the request reports a server error, and the
    /// result is written to memory only after a success.
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        var cmd = new GetLeagueMatchSignWrapper();
        yield return StartCoroutine(cmd.sync());
        if (cmd.hasServerError) yield break;

        cmd.syncToMemory();

        // A sign of zero opens the board; any other value shows a 1.5 second notice instead.
        if (cmd.nSign == 0)
        {
            GM.current.resetLastShowBoard();
            GM.current.lastShowBoard = "LeagueMatchBoard";
            CMM.current.ui.show<LeagueMatchBoard>();
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("主场比赛全部完成，新赛季将于周一5:00开始！"), 1.5f);
        }

        yield return new WaitForEndOfFrame();
        yield return null;
    }

    void Update()
    {
        // Clearing the flag consumes each notification once; the dot stays lit until OnEnable
        // hides it again.
        if (CCGlobalVariable.notifyBeAttack)
        {
            redImage.gameObject.SetActive(true);
            CCGlobalVariable.notifyBeAttack = false;
        }
    }

    void OnEnable()
    {
        redImage.gameObject.SetActive(false); //因为是单例界面 所以不能每次打开都要加载，所以才用了以下的这个东西的

        if (!GM.current.playerClub.needGuide(5131))
        {
            leagueCupAnimotor_.gameObject.SetActive(true);
            leagueCupAnimotor_.enabled = false;
            trail_.SetActive(false);
        }
        if (GM.current.playerClub.needGuide(5131) && !GM.current.playerClub.needGuide(5140))
        {
            if (GuideFX != null)
                GuideFX.SetActive(true);
        }
    }


    public void showFirstFx()
    {
        StartCoroutine(ShowFx());
    }

    /// <summary>
    /// Plays the animator and trail for one second, then hides the animator object and reveals
    /// GuideFX.
    /// </summary>
    IEnumerator ShowFx()
    {
        leagueCupAnimotor_.enabled = true;
        trail_.gameObject.SetActive(true);

        yield return new WaitForSeconds(1);

        leagueCupAnimotor_.gameObject.SetActive(false);
        if (GuideFX != null)
            GuideFX.SetActive(true);

        yield return new WaitForEndOfFrame();
    }
}
