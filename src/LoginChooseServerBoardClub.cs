/*
 * Displays one club that the account holds on a server: the server name, club name, level, and a
 * border prefab carrying the club badge. Clicking it stores that server as CMM.current.server,
 * asks any LoginBoard under the UI root to refresh its server, and closes the transform given as
 * boardParent_. loadData must run before the click, or the stored server is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginChooseServerBoardClub : CCMaskBehaviour
{
    [SerializeField]
    protected Transform clubBorderTransA_;
    [SerializeField]
    protected GameObject clubBorderA_;
    [SerializeField]
    protected Text clubLevelText_;
    [SerializeField]
    protected Text clubNameText_;
    [SerializeField]
    protected Text serverNameText_;
    [SerializeField]
    protected Button itemButton_;

    public Transform boardParent_;

    private KOFServerList serverList_;

    private void Start()
    {
        this.itemButton_.onClick.AddListener(this.itemClick);
    }

    public void loadData(KOFServerList serverList, CMAccountClub accountClub)
    {
        this.serverList_ = serverList;
        this.serverNameText_.text = serverList.name;
        this.clubNameText_.text = accountClub.clubName;
        this.clubLevelText_.text = accountClub.level.ToString();
        // Border ids below 25 are raised to 25, so an id of 10 loads "Prefabs/Border/25". The new
        // value is written back into the accountClub object.
        if (accountClub.borderId < 25)
        {
            accountClub.borderId = 25;
        }

        GameObject go = CMMBaseManager.loadAsset<GameObject>("Prefabs/Border/" + accountClub.borderId);
        if (go == null)
        {
            // If no prefab exists for that id, the texts stay set and no border is added.
            return;
        }

        this.clubBorderA_ = GameObject.Instantiate<GameObject>(go);
        this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
        var ball = this.clubBorderA_.GetComponent<BorderAvter>();
        ball.load(accountClub.badgeId, MatchType.None, true, false, true);
        // The border is loaded with MatchType.None and a world rank of -1, -99.
        ball.loadWorldRank(-1, -99);
    }

    protected void itemClick()
    {
        CMM.current.server = this.serverList_;
        var loginBoard = CMM.current.ui.GetComponentInChildren<LoginBoard>();
        if (loginBoard != null)
        {
            loginBoard.refreshServer();
        }
        if (this.boardParent_ != null)
        {
            // Closes the whole server board passed in by LoginChooseServerBoard, not just this
            // item.
            UIExtend.CCClose(this.boardParent_, true);
        }
    }
}
