using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using LitJson;
using UniLinq;






using System.IO.Compression;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PRIVORAPlacementBallersPositionItem : MonoBehaviour
{

    [SerializeField]
    protected Image select_;

    [SerializeField]
    protected Image normal_;


    [SerializeField]
    private PRIVORARoleCardItem roleCardItem_;


    //传球(N分)
    [SerializeField]
    protected Text passText_;

    //力量(弱,一般,偏强,强)
    [SerializeField]
    protected Text strengthText_;

    //技能
    [SerializeField]
    protected Text skillText_;

    //射门(N分)
    [SerializeField]
    protected Text shootText_;


    //队长技
    [SerializeField]
    protected Text captainText_;


    [SerializeField]
    protected Button item_;

    //本地数据 数据等级
    private PRIVORADataToGrade[] dataToGrades;

    //阵上的人物
    private PRIVORACard[] cards;

    //当前的cardId
    private int cardId_;
    void Awake()
    {


        captainText_.gameObject.SetActive(true);
        passText_.gameObject.SetActive(true);
        strengthText_.gameObject.SetActive(true);
        skillText_.gameObject.SetActive(true);
        shootText_.gameObject.SetActive(true);
        item_.onClick.AddListener(select);

        dataToGrades = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade>();
    }

    /// <summary>
    /// 载入数据
    /// </summary>
    /// <param name="allcard">Allcard.</param>
    public void loadCards(PRIVORACard[] allcard)
    {
        cards = allcard;


    }



    /// <summary>
    /// 选中当前
    /// </summary>
    private void select()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        GetComponentInParent<PRIVORAPlacementBallersPositionBoard>().rush(cardId_, this);
    }

    public void isCaptionSkill(int captianCardId)
    {
        cardId_ = captianCardId;

        var card = cards.FirstOrDefault(a => a.id == captianCardId);
        if (card.captainSkill == 0)
        {

            captainText_.text = "无队长技";
        }
        else
        {

            var captainSkill = PRIVORAEntityFactory.create<PRIVORACaptainSkill>(card.captainSkill);
            captainText_.text = captainSkill.memo;
        }
        
        roleCardItem_.loadData(card);
        shootText_.gameObject.SetActive(false);
        skillText_.gameObject.SetActive(false);
        strengthText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);





    }

    /// <summary>
    /// 点球 
    /// </summary>
    public void isPenaltyKick(int penaltyKickCardId, int GkId)
    {
        cardId_ = penaltyKickCardId;
        var card = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
        if (penaltyKickCardId == GkId)
        {

            gameObject.SetActive(false);
            return;
        }

        var allStrengt = card.getAttributeSum("shootStrength");
        var strengtbToPeressUI = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
        for (int i = 0, count = strengtbToPeressUI.Length; i < count; i++)
        {
            if (allStrengt > strengtbToPeressUI[i].minValue && allStrengt <= strengtbToPeressUI[i].maxValue)
            {

                strengthText_.text = string.Format("{0}", strengtbToPeressUI[i].memo);
            }

        }
        shootText_.text = "" + card.getAttributeSum("shoot");
        roleCardItem_.loadData(card);
        skillText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);
        captainText_.gameObject.SetActive(false);


    }


    /// <summary>
    /// 罚任意球
    /// </summary>
    public void isFreeKick(int freeKickCardId, int GkId)
    {
        cardId_ = freeKickCardId;
        var card = cards.FirstOrDefault(a => a.id == freeKickCardId);
        if (freeKickCardId == GkId)
        {

            gameObject.SetActive(false);
            return;
        }
        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
        if (skill.skillType == 6)
        {
            shootText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);


            skillText_.text = skill.name;



        }
        else
        {
            shootText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);
            shootText_.text = "" + card.getAttributeSum("shoot");
            var allStrengt = card.getAttributeSum("shootStrength");
            var strengtbToPeressUI = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int i = 0, count = strengtbToPeressUI.Length; i < count; i++)
            {
                if (allStrengt > strengtbToPeressUI[i].minValue && allStrengt <= strengtbToPeressUI[i].maxValue)
                {

                    strengthText_.text = string.Format("{0}", strengtbToPeressUI[i].memo);
                }

            }
        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);
    }


    /// <summary>
    /// 右边线
    /// </summary>
    public void isRightThrow(int rightLineThrowCardId, int GkId)
    {
        cardId_ = rightLineThrowCardId;
        var card = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
        if (rightLineThrowCardId == GkId)
        {

            gameObject.SetActive(false);
            return;
        }
        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
        if (skill.skillType == 9)//远掷
        {
            passText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);


            skillText_.text = skill.name;



        }
        else
        {
            passText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);
            passText_.text = "" + card.getAttributeSum("passBall");
            var allStrengt = card.getAttributeSum("shootStrength");
            var strengtbToPeressUI = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int i = 0, count = strengtbToPeressUI.Length; i < count; i++)
            {
                if (allStrengt > strengtbToPeressUI[i].minValue && allStrengt <= strengtbToPeressUI[i].maxValue)
                {

                    strengthText_.text = string.Format("{0}", strengtbToPeressUI[i].memo);
                }

            }
        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        shootText_.gameObject.SetActive(false);


    }

    /// <summary>
    /// 角球
    /// </summary>
    public void isCornerKick(int rightCornerKickCardId, int GkId)
    {
        cardId_ = rightCornerKickCardId;
        var card = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
        if (rightCornerKickCardId == GkId)
        {

            gameObject.SetActive(false);
            return;
        }
        passText_.text = "" + card.getAttributeSum("passBall");

        var allStrengt = card.getAttributeSum("shootStrength");
        var strengtbToPeressUI = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
        for (int i = 0, count = strengtbToPeressUI.Length; i < count; i++)
        {
            if (allStrengt > strengtbToPeressUI[i].minValue && allStrengt <= strengtbToPeressUI[i].maxValue)
            {

                strengthText_.text = string.Format("{0}", strengtbToPeressUI[i].memo);
            }
        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        shootText_.gameObject.SetActive(false);
        strengthText_.gameObject.SetActive(false);
        skillText_.gameObject.SetActive(false);
    }


    /// <summary>
    /// 左边线
    /// </summary>
    public void isLeftThrow(int leftLineThrowCardId, int GkId)
    {
        cardId_ = leftLineThrowCardId;
        var card = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
        if (leftLineThrowCardId == GkId)
        {

            gameObject.SetActive(false);
            return;
        }
        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
        if (skill.skillType == 9)//远掷
        {
            passText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);


            skillText_.text = skill.name;



        }
        else
        {
            passText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);
            passText_.text = "" + card.getAttributeSum("passBall");
            var allStrengt = card.getAttributeSum("shootStrength");
            var strengtbToPeressUI = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int i = 0, count = strengtbToPeressUI.Length; i < count; i++)
            {
                if (allStrengt > strengtbToPeressUI[i].minValue && allStrengt <= strengtbToPeressUI[i].maxValue)
                {

                    strengthText_.text = string.Format("{0}", strengtbToPeressUI[i].memo);
                }
            }

        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        shootText_.gameObject.SetActive(false);
    }

    public void rushItem(bool isShow)
    {
        select_.gameObject.SetActive(isShow);
        normal_.enabled = !isShow;
    }
}
