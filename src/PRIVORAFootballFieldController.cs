/*
 * Drives the stadium's 3D badge board and scoreboard from the core game manager. Awake replaces
 * several board, ground and advertisement textures with two fixed textures when CMM reports debug
 * state. Start shows the first Acaodis_ texture and, except in YoungCup matches, waits until
 * matchState leaves Unknow. It then loads both teams' badge textures into copies of the badge
 * materials and zeroes all eight score digits. LateUpdate compares the cached scores with the
 * teams' scores and, on a change, writes the tens and units digits to two renderer pairs per side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PRIVORAFootballFieldController : MonoBehaviour
{
	[SerializeField]
	private MeshRenderer badgeAvatar_;
	[SerializeField]
	private MeshRenderer homeScoreTen_;

	[SerializeField]
	private MeshRenderer homeScoreUnit_;

	[SerializeField]
	private MeshRenderer homeScoreTen11_;

	[SerializeField]
	private MeshRenderer homeScoreUnit11_;

	[SerializeField]
	private MeshRenderer awayScoreTen_;

	[SerializeField]
	private MeshRenderer awayScoreUnit_;

	[SerializeField]
	private MeshRenderer awayScoreTen11_;

	[SerializeField]
	private MeshRenderer awayScoreUnit11_;
	[SerializeField]
	private MeshRenderer board_03_1_;

	[SerializeField]
	private MeshRenderer board_03_2_;

	[SerializeField]
	private MeshRenderer ground_01_;

	[SerializeField]
	private MeshRenderer main_01_;

	[SerializeField]
	private MeshRenderer advertisement_01_01_;

	[SerializeField]
	private Texture2D[] Acaodis_;

	[SerializeField]
	private Texture2D shenHeTexture1_;

	[SerializeField]
	private Texture2D shenHeTexture2_;

	[SerializeField]
	private MeshRenderer AcaodiMeshRenderer_;

	/// <summary>
	/// These hold the last scores drawn. They start at 0, matching the zeroed digits, so nothing is
	/// redrawn until a team scores.
	/// </summary>
	private int homeScore_;

	private int awayScore_;

	private void Awake()
	{
		if(CMM.current.getDebugState())
		{
			this.board_03_1_.materials[0].SetTexture("_MainTex", this.shenHeTexture1_);
			this.board_03_2_.materials[0].SetTexture("_MainTex", this.shenHeTexture1_);
			this.ground_01_.materials[0].SetTexture("_MainTex", this.shenHeTexture1_);
			// The main_01_ renderer's second material is changed, not its first.
			this.main_01_.materials[1].SetTexture("_MainTex", this.shenHeTexture1_);
			this.advertisement_01_01_.materials[0].SetTexture("_MainTex", this.shenHeTexture2_);
		}
	}

	/// <summary>
	/// Runs as a coroutine so it can wait for the match to leave Unknow before reading team badges.
	/// </summary>
	private IEnumerator Start()
	{
		this.AcaodiMeshRenderer_.materials[0].mainTexture = this.Acaodis_[0];
		if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
		{
			yield break;
		}
		// On a first entry while the match is still Unknow, the badge board is hidden and the
		// digits are zeroed before the wait below.
		if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Unknow && DFCGM.current.PRIVORAPlayerClub.isFirstEnterGame())
		{
			PRIVORAClubTeamLogo homeTeamImage = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(DFCGM.current.PRIVORAPlayerClub.teamDataA.badgeId);
			PRIVORAClubTeamLogo awayTeamImage = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(DFCGM.current.PRIVORAPlayerClub.teamDataB.badgeId);
			int[] teamBadgeArray = new int[]
			{
				homeTeamImage.resId,
				awayTeamImage.resId
			};
			this.badgeAvatar_.gameObject.SetActive(false);
			this.initScore(this.homeScoreTen_, 0);
			this.initScore(this.homeScoreUnit_, 0);
			this.initScore(this.homeScoreTen11_, 0);
			this.initScore(this.homeScoreUnit11_, 0);
			this.initScore(this.awayScoreTen_, 0);
			this.initScore(this.awayScoreUnit_, 0);
			this.initScore(this.awayScoreTen11_, 0);
			this.initScore(this.awayScoreUnit11_, 0);
		}
		// Polls once per frame, at the end of the frame, until the match state changes.
		while(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Unknow)
		{
			yield return new WaitForEndOfFrame();
		}
		int logoHomeIndex = PRIVORACoreGameManager.current.teamA.data.badgeId;
		int logoAwayIndex = PRIVORACoreGameManager.current.teamB.data.badgeId;
		// A badgeId of 0 falls back to logo 1.
		if(logoHomeIndex == 0)
		{
			logoHomeIndex = 1;
		}
		if(logoAwayIndex == 0)
		{
			logoAwayIndex = 1;
		}
		PRIVORAClubTeamLogo homeTeam = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(logoHomeIndex);
		PRIVORAClubTeamLogo awayTeam = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(logoAwayIndex);
		int[] logArray = new int[]
		{
			homeTeam.resId,
			awayTeam.resId
		};
		Material[] materials = this.badgeAvatar_.materials;
		// Material i takes logArray[i]: material 0 gets the home badge and material 1 the away
		// badge, so the loop relies on the renderer having no more than two materials.
		for(int i = 0; i < materials.Length; i++)
		{
			Material copyMateral = new Material(materials[i]);
			Texture2D teamTex = CMM.current.ui.createTexture2D<PRIVORAClubTextrue>(logArray[i]);
			copyMateral.SetTexture("_MainTex", teamTex);
			materials[i] = copyMateral;
		}
		// Renderer.materials returns a copy of the array, so the edited array has to be assigned
		// back to take effect.
		this.badgeAvatar_.materials = materials;
		this.initScore(this.homeScoreTen_, 0);
		this.initScore(this.homeScoreUnit_, 0);
		this.initScore(this.homeScoreTen11_, 0);
		this.initScore(this.homeScoreUnit11_, 0);
		this.initScore(this.awayScoreTen_, 0);
		this.initScore(this.awayScoreUnit_, 0);
		this.initScore(this.awayScoreTen11_, 0);
		this.initScore(this.awayScoreUnit11_, 0);
	}
	private void initScore(MeshRenderer mr, int value)
	{
		// initScore starts from a fresh copy of the material, while setScore edits the renderer's
		// current material in place.
		Material material = new Material(mr.material);
		// The digit texture is made from the value's string, with FootballFieldScore as the type
		// argument.
		Texture textrue = DFCGM.current.createTextrue<PRIVORAFootballFieldController.FootballFieldScore>(value.ToString());
		material.SetTexture("_MainTex", textrue);
		mr.material = material;
	}

	private void setScore(MeshRenderer mr, int value)
	{
		Material material = mr.material;
		Texture textrue = DFCGM.current.createTextrue<PRIVORAFootballFieldController.FootballFieldScore>(value.ToString());
		material.SetTexture("_MainTex", textrue);
		mr.material = material;
	}

	private void setHomeScore(int value)
	{
		// For example, 23 gives tens 2 and units 3, and 7 gives 0 and 7.
		int value2 = value / 10;
		int value3 = value % 10;
		this.setScore(this.homeScoreTen_, value2);
		this.setScore(this.homeScoreUnit_, value3);
		// The renderers ending in 11 show the same two digits as a second display.
		this.setScore(this.homeScoreTen11_, value2);
		this.setScore(this.homeScoreUnit11_, value3);
		this.homeScore_ = value;
	}

	private void setAwayScore(int value)
	{
		int value2 = value / 10;
		int value3 = value % 10;
		this.setScore(this.awayScoreTen_, value2);
		this.setScore(this.awayScoreUnit_, value3);
		this.setScore(this.awayScoreTen11_, value2);
		this.setScore(this.awayScoreUnit11_, value3);
		this.awayScore_ = value;
	}

	private void LateUpdate()
	{
		// Scores are not touched before the match starts or in YoungCup matches.
		if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Unknow)
		{
			return;
		}
		if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
		{
			return;
		}
		if(this.homeScore_ != PRIVORACoreGameManager.current.teamA.score)
		{
			this.setHomeScore(PRIVORACoreGameManager.current.teamA.score);
		}
		if(this.awayScore_ != PRIVORACoreGameManager.current.teamB.score)
		{
			this.setAwayScore(PRIVORACoreGameManager.current.teamB.score);
		}
	}
	/// <summary>
	/// An empty type used only as the type argument that selects score digit textures.
	/// </summary>
	public sealed class FootballFieldScore
	{
	}
}
