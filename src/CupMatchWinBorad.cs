/*
 * Builds the cup-victory screen. Start hides any object named FootballField and starts two looping
 * sound tracks. It dresses each child MainBaller from the player club's lineup cards, swaps heads
 * on the xiZhuangs_ models from a fixed list of card ids, and fills in the club badge and name.
 * The caller then picks the wording with loadData or loadSocietyData, each of which also turns on
 * one of the two shader objects. CloseClick stops both tracks before closing, since Start set them
 * to loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CupMatchWinBorad : CCMaskBehaviour
{
	private Color oldColor;
	[SerializeField]protected Image image_;
    [SerializeField]protected Text nameText_;
    [SerializeField]protected MeshRenderer clubImg1_;
    [SerializeField]protected MeshRenderer clubImg2_;
    [SerializeField]protected Text context_;
	[SerializeField]protected Text cupmatchname_;
	[SerializeField]protected Button titleBtn;
	[SerializeField]protected GameObject[] xiZhuangs_;
    [SerializeField]protected Button closeBtn_;

    [SerializeField]protected Transform role3D_;
    private GameObject real3DBallerObj_;
    private AssistantJersey assistantJersey_;
	/// <summary>
	/// Starts at -1 so that the first call to choose3DGirl loads a model, unless the jersey's model
	/// is itself -1.
	/// </summary>
	private int model = -1;

	[SerializeField]protected GameObject[] shader;

	private void Awake()
	{
		titleBtn.onClick.AddListener (click);
        closeBtn_.onClick.AddListener(CloseClick);
    }

	private void Start ()
	{
        choose3DGirl();
        GameObject gameobj = GameObject.Find("FootballField");
        if (gameobj != null)
        {
            gameobj.gameObject.SetActive(false);
        }
        
		CMM.current.playSoundEffectBackup4("Audio/youngCupWin1");
		CMM.current.soundEffectBackup4.loop = true;
		CMM.current.soundEffectBackup4.volume = 1f;
		CMM.current.soundEffectBackup4.Play ();

		CMM.current.playSoundEffectBackup3("Audio/youngCupWin2");
		CMM.current.soundEffectBackup3.loop = true;
		CMM.current.soundEffectBackup3.volume = 1f;
		CMM.current.soundEffectBackup3.Play ();

		MainBaller[] ballers = GetComponentsInChildren<MainBaller>();
		Card[] cards = GM.current.playerClub.getLineupCards();
		for (int i = 0; i < ballers.Length; i++)
		{
			GameObject ballerObject = ballers[i].gameObject;
			// Baller i takes lineup card i, so there must be at least as many lineup cards as
			// child MainBallers; only the first baller is dressed as goalkeeper.
			loadBallerData(ballerObject, cards[i], i == 0, cards[i].id == GM.current.playerClub.lineup.captainCardId);
			// Poses are numbered from 1, so the third baller gets pose 3.
			ballerObject.GetComponent<Animator>().SetInteger("pose", i + 1);
		}

		int[] xizhuang = new int[]{141,149,175,224,187,229,264,322,285,251,319,264,208,175,118};
		// The fixed id list has 15 entries, so xiZhuangs_ must hold no more than 15 objects or the
		// lookup runs past its end.
		for (int i = 0, k = xiZhuangs_.Length; i < k; i++)
		{
			GM.current.changeModelHead(xiZhuangs_[i], CCEntityFactory.create<Card>(xizhuang[i]).resId);
		}

		ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
		image_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);

		nameText_.text = GM.current.playerClub.name;
		clubImg1_.materials[0].mainTexture = CMM.current.ui.createTexture2D<ClubTextrue>(clubTeamLogo.resId);
		clubImg2_.materials[0].mainTexture = CMM.current.ui.createTexture2D<ClubTextrue>(clubTeamLogo.resId);
        
	}
	public void loadData(string name)
	{
		context_.text = string.Format("欧耶~太棒啦！恭喜Boss获得{0}冠军", name);
		cupmatchname_.text = name;
		shader[0].gameObject.SetActive (true);
    }

	public void loadSocietyData(string name)
	{
		context_.text = string.Format("欧耶~太棒啦！恭喜Boss获得{0}胜利", name);
		cupmatchname_.text = name;
		shader[1].gameObject.SetActive (true);
	}

	private void click()
	{
		this.titleBtn.gameObject.SetActive (false);
	}

    private void CloseClick()
    {
		CMM.current.soundEffectBackup3.Stop ();
		CMM.current.soundEffectBackup4.Stop ();
        UIExtend.CCClose(transform, true);
    }

    private void choose3DGirl()
    {
        if(!GM.current.playerClub.CanLoadAssistantJerseyModel)
        {
            return;
        }    
        assistantJersey_ = GM.current.playerClub.GetWearAssistantJersey;
        if(assistantJersey_ == null)
        {
            return;
        }

        // The pooled model is swapped only when the jersey's model id changes; the old object goes
        // back to the pool under its own name before the new one is popped.
        if(assistantJersey_.model != model)
        {
            model = assistantJersey_.model;
            if (real3DBallerObj_ != null)
            {
                GM.current.objectPool.push(real3DBallerObj_.name, real3DBallerObj_);
            }

            string path = "Prefabs/DressingGirl/" + assistantJersey_.modelName;
            string name = assistantJersey_.modelName + "(Clone)";

            this.real3DBallerObj_ = GM.current.objectPool.pop(name, path, role3D_.transform);
            // Sets the root and every child transform to the UI layer, so the whole loaded
            // hierarchy sits on that layer.
            this.real3DBallerObj_.layer = LayerMask.NameToLayer("UI");
            foreach (Transform tran in this.real3DBallerObj_.GetComponentsInChildren<Transform>())
            {
                tran.gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }

        // Clothing is reapplied on every call, including when the model was kept.
        real3DBallerObj_.GetComponent<girlClothChose>().cloth(assistantJersey_);
        
    }

    private void loadBallerData(GameObject ballerModel, Card card, bool isGoalKeeper, bool isCaptain)
    {
        GM.current.changeModel (ballerModel, card.resId, GM.current.playerClub, 1, isGoalKeeper, isCaptain);
        float ratio = 1f;
        // Height offset from 180 scales ratio by half, capped at 5 percent: height 190 gives diff
        // 10, 10*0.5/180 ≈ 0.028, ratio ≈ 1.028; the cap is reached at diff 18.
        float diff = GM.current.playerClub.cards.FirstOrDefault(a => a.id == card.id).height - 180;
        if (diff > 0)
        {
            ratio += Mathf.Min (0.05f, diff * 0.5f / 180);
        }
        else
        {
            ratio -= Mathf.Min (0.05f, (-diff) * 0.5f / 180);
        }
    }
}
