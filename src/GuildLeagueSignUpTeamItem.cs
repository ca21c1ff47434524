/*
 * Drives one team's sign-up button, whose look and click action both depend on the league stage
 * and the team's own stage. LoadData must run before any click, because SignUpClick reads the
 * wrapper and team it stores. Stage 1 with team stage 1 allows sign-up, stage 1 with team stage 2
 * shows the chosen line-up, and every other case shows a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildLeagueSignUpTeamItem : MonoBehaviour {
	[SerializeField]
	protected Button BtnSignUp_;
	[SerializeField]
	protected Image ImageSignUp_;
	[SerializeField]
	protected Sprite[] ButtonBg_;
	[SerializeField]
	protected Text BtnSignUpText_;
	[SerializeField]
	protected Text BtnCanSaiText_;

	private GetSocietyMatchStatusWrapper wrapper_;
	private SocietyMatchTeam team_;

	void Start()
	{
		BtnSignUp_.onClick.AddListener(SignUpClick);
	}

	private void SignUpClick() 
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// The branches are tested in order. League stage 1 covers team stages 1 and 2, a stage
		// above 1 gives a "too late" message for team stage 1 or 6, and everything else gets a
		// mismatch message.
		if (wrapper_.stage == 1 && team_.curStage == 1) {
			//报名
			if (GM.current.playerClub.societyPrivilegeId < 3) {
				// Only clubs whose societyPrivilegeId is below 3 may open the player chooser.
				// Higher ids get a notice instead.
				GuildChoosePlayerBoard board = CMM.current.ui.show<GuildChoosePlayerBoard>();
				board.SetTeamId(team_.teamId);
				board.LoadData(wrapper_,false);
			} else {
				CMM.current.ui.showSingletonMessage("公会联赛由会长和副会长进行报名", 1.5f);
			}
		} else if (wrapper_.stage == 1 && team_.curStage == 2) {
			//查看阵型
			GuildSelectedPlayerBoard board = CMM.current.ui.show<GuildSelectedPlayerBoard>();
			board.SetTeamId(team_.teamId);
			board.LoadData(false);
			// Passes this item's transform to SaveParticle after the selected-player board is
			// shown.
			GM.current.playerClub.SaveParticle(transform);
		} else if (wrapper_.stage > 1) {
			if (team_.curStage == 1 || team_.curStage == 6) {
				CMM.current.ui.showSingletonMessage("报名时间已过", 1.5f);
            } else{
				CMM.current.ui.showSingletonMessage("阶段不匹配", 1.5f);
			}
		} else {
			CMM.current.ui.showSingletonMessage("阶段不匹配", 1.5f);
		}
	}

	public void LoadData(SocietyMatchTeam team,GetSocietyMatchStatusWrapper wrapper) {
		wrapper_ = wrapper;
		team_ = team;
		if (wrapper.stage == 1 && team.curStage == 1) {
			// Sign-up state: the button is scaled to 0.8, uses the first background and shows
			// black "team N / sign up" text.
			BtnSignUp_.transform.localScale = Vector3.one * (0.8f);
			ImageSignUp_.sprite = ButtonBg_[0];
			BtnSignUpText_.gameObject.SetActive(true);
			BtnSignUpText_.color = Color.black;
			BtnSignUpText_.text = string.Format("{0}队\n报名", GM.current.playerClub.getCapitalizationNum(team_.teamId));
			BtnCanSaiText_.gameObject.SetActive(false);
		} else if (wrapper_.stage == 1 && team.curStage == 2) {
			BtnSignUp_.transform.localScale = Vector3.one;
			// Signed-up state: the team id indexes ButtonBg_ directly, so the array needs more
			// entries than the highest team id. The text is also coloured per team.
			ImageSignUp_.sprite = ButtonBg_[team_.teamId];
			BtnSignUpText_.gameObject.SetActive(false);
			BtnCanSaiText_.gameObject.SetActive(true);
			BtnCanSaiText_.color = GM.current.playerClub.getColor(team_.teamId);
		} else {
			BtnSignUp_.transform.localScale = Vector3.one * 0.8f;
			// Any other state greys the button with a new Sprites/Gray material on each call,
			// keeping the sign-up text in grey.
			Material mat = new Material(Shader.Find("Sprites/Gray"));
			ImageSignUp_.material = mat;
			ImageSignUp_.sprite = ButtonBg_[0];
			BtnSignUpText_.gameObject.SetActive(true);
			BtnSignUpText_.text = string.Format("{0}队\n报名", GM.current.playerClub.getCapitalizationNum(team_.teamId));
			BtnSignUpText_.color = Color.grey;
			BtnCanSaiText_.gameObject.SetActive(false);
		}
    }
}
