using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class LoginChooseServerBoardItem: CCMaskBehaviour {

	[SerializeField]
	protected Image bg_;

	[SerializeField]
	protected Text serverNameText_;

	[SerializeField]
	protected Button itemButton_;

	[SerializeField]
	protected Sprite[] bgs_;

	private KOFServerList serverList_;

	public Transform boardParent_;

	private PRIVORAServerList privoraServerList_;

	private bool isPRIVORA = false;
	
	void Start()
	{
		itemButton_.onClick.AddListener (itemClick);
	}

	[IDTag(0)]
	public void loadData(KOFServerList serverList)
	{
		isPRIVORA = false;
		serverList_ = serverList;
		serverNameText_.text = serverList.name;
		bg_.sprite = getBg (serverList.state);
	}

	[IDTag(1)]
	public void loadData(PRIVORAServerList serverList)
	{
		isPRIVORA = true;
		privoraServerList_ = serverList;
		serverNameText_.text = serverList.name;
		bg_.sprite = getBg (serverList.state);
	}

	/// <summary>
	/// Sets the PRIVORA data without touching the label or background, so a click selects this server
	/// while the visuals stay as they are.
	/// </summary>
	public void loadSinglePRIVORAData(PRIVORAServerList serverList)
	{
		isPRIVORA = true;
		privoraServerList_ = serverList;
	}

	/// <summary>
	/// Picks the background by server state: Normal uses bgs_[0], Full uses bgs_[1], and every
	/// other state uses bgs_[2], so bgs_ needs at least three sprites.
	/// </summary>
	public Sprite getBg(CMServerState state)
	{
		Sprite bg ;
		if (state == CMServerState.Normal) {
			bg = bgs_ [0];
		} else if( state == CMServerState.Full){
			bg = bgs_ [1];
		}else {
			bg = bgs_ [2];
		}
		return bg;
	}

	/// <summary>
	/// isPRIVORA chooses which list was loaded last, so only the matching server field on CMM.current
	/// is set, and only that refresh is called on the LoginBoard.
	/// </summary>
	protected void itemClick()
	{
		if (isPRIVORA) {
			CMM.current.privoraServer = privoraServerList_;
			CMM.current.ui.GetComponentInChildren<LoginBoard>().refreshPRIVORAServer();
			if (boardParent_ != null) {
                UIExtend.CCClose(boardParent_, true);
			}
		} else {
			CMM.current.server = serverList_;
			CMM.current.ui.GetComponentInChildren<LoginBoard>().refreshServer();
			if (boardParent_ != null) {
                UIExtend.CCClose(boardParent_, true);
			}
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
	}
}
