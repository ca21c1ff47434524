/*
 * Sets up the league level-up screen. Start fills in the player club's badge, name and league
 * title. It can also pull the worn assistant jersey model from the object pool, dresses each
 * MainBaller child from the lineup cards, and swaps heads on the xiZhuangs_ objects from a fixed
 * card id list. load only stores a ranking, which click later forwards to LeagueUpGradeBoard
 * before closing this board, so load should be called before the button is pressed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LeagueLevelUpBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button btn_;

    [SerializeField]
    protected Image image_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    Text leaguelevelText_;

    [SerializeField]
    protected GameObject[] xiZhuangs_;

    //3Dballer
    [SerializeField]
    protected Transform rolw3D;
    GameObject real3DBallerObj_;

    GameObject current3DObj_;

    int ranking_;

    void Start()
    {
        btn_.onClick.AddListener(click);

        // The badge id resolves to a ClubTeamLogo entry whose resType and resId choose the sprite.
        ClubTeamLogo ctl = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        image_.sprite = CMM.current.ui.createSprite((ClassType)ctl.resType, ctl.resId);

        nameText_.text = GM.current.playerClub.name;

        string leagueMatchesName = CCEntityFactory.create<LeagueMatchesName>(GM.current.playerClub.leagueMatchLevel).name;
        // The localized pattern wraps the league name looked up by the club's leagueMatchLevel.
        leaguelevelText_.text = string.Format(l.localize("{0}联赛"),leagueMatchesName);

        if (GM.current.playerClub.CanLoadAssistantJerseyModel)
        {
            AssistantJersey assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
            if (assistantJersey != null)
            {
                string modelRoute =  "Prefabs/DressingGirl/"+ assistantJersey.modelName;
                // The pool is keyed by the name Unity gives instantiated prefabs, the model name
                // plus "(Clone)"; the object it returns is parented under rolw3D.
                string objectName = assistantJersey.modelName + "(Clone)";
                real3DBallerObj_ = GM.current.objectPool.pop(objectName, modelRoute, rolw3D.transform);

                real3DBallerObj_.layer = LayerMask.NameToLayer("3D");

                // Layers are not inherited, so each Transform found, the root included, is moved
                // to the "3D" layer as well.
                Transform[] ts = real3DBallerObj_.GetComponentsInChildren<Transform>();
                foreach (Transform t in ts)
                {
                    t.gameObject.layer = LayerMask.NameToLayer("3D");
                }

                real3DBallerObj_.GetComponent<girlClothChose>().changeCloth(assistantJersey, -2);
            }    
        }

        // MainBaller children are matched to lineup cards by index: card 0 is dressed as
        // goalkeeper, and the card whose id equals lineup.captainCardId is dressed as captain. The
        // Animator pose is the index plus one, so the third model gets pose 3.
        MainBaller[] mainBallers = GetComponentsInChildren<MainBaller>();
        Card[] cards = GM.current.playerClub.getLineupCards();
        for (int i = 0; i < mainBallers.Length; i++)
        {
            GameObject baller = mainBallers[i].gameObject;
            loadBallerData(baller, cards[i], i == 0, cards[i].id == GM.current.playerClub.lineup.captainCardId);
            Animator anim = baller.GetComponent<Animator>();
            anim.SetInteger("pose", i + 1);
        }

        int[] cdids = new int[]{
        141,//1
        149,//2
        175,//3
        224,//4
        187,//5
        229,//6
        264,//7
        322,//8
        285,//9
        251,//10
        319,//11
        264,//12
        208,//13
        175,//14
        118//15
        };

        // Each xiZhuangs_ entry i gets the head of the Card whose id is cdids[i]; the list holds
        // 15 ids.
        for (int i = 0, cnt = xiZhuangs_.Length; i < cnt; i++)
        {
            Card card = CCEntityFactory.create<Card>(cdids[i]);
            GM.current.changeModelHead(xiZhuangs_[i], card.resId);
        }
    }

    public void load(int ranking)
    {
        ranking_ = ranking;
    }

    void loadBallerData(GameObject ballerModel, Card card, bool isGoalKeeper, bool isCaptain)
    {
        // Applies the card's resId to the model together with the player club, a fixed 1, and the
        // goalkeeper and captain flags.
        GM.current.changeModel(ballerModel, card.resId, GM.current.playerClub, 1, isGoalKeeper, isCaptain);

        float scale = 1f;
        float height = GM.current.playerClub.cards.FirstOrDefault(c => c.id == card.id).height - 180f;
        if (height > 0)
            scale += Mathf.Min(0.05f, height * 0.5f / 180f);
        else
            scale -= Mathf.Min(0.05f, -height * 0.5f / 180f);

    }

    void click()
    {
        // Forwards the ranking stored by load, or 0 if load was never called, and then closes this
        // board.
        CMM.current.ui.show<LeagueUpGradeBoard>().load(ranking_);
        transform.CCClose(true);
    }
}
