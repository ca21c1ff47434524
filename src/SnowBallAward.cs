/*
 * Shows one reward slot. loadData resolves the item's texture from its ClassType, sets the count
 * text, grey tint, halo and reward scale from the start, look and shoot flags, and can play a
 * highlight effect for one chosen index. A click either asks snowBallWar_ to run the throw
 * animation, when the slot is started and shootable, or opens a CommonTip for the item. setIsStart
 * and isEnd run scale sequences that make the slot appear and reveal the reward. scaleNumber, read
 * in Start, is the size setIsStart grows back to.
 */
using UnityEngine;
using IFix.Core;
using UnityEngine.UI;
using UniLinq;

public partial class SnowBallAward : MonoBehaviour
{
    //背景图片
    [SerializeField]
    protected MeshRenderer bgMesh_;
    //奖励图片
    [SerializeField]
    protected MeshRenderer award_;
    //奖励
    [SerializeField]
    protected GameObject awardObj_;
    [SerializeField]
    protected Button buttonAward;
    [SerializeField]
    protected TextMesh text_;
    /// <summary>
    /// Passed to exeAnimator together with this slot's index, speed, time and actionIndex.
    /// </summary>
    [SerializeField]
    protected GameObject misspos_;
    //光圈
    [SerializeField]
    protected GameObject Gx_;
    //碎片
    [SerializeField]
    protected GameObject Debris_;
    //闪光
    [SerializeField]
    protected ParticleSystem displayeFx_;
    //抛物线速度
    public int speed;
    //动画时间
    public float time;
    //动画摆放位置 0树的左边 1树的右边 (-100)外层
    public int actionIndex;
    private ItemGroupItem itemGroupItem_;
    private SnowBallWar snowBallWar_;
    private int index_;
    /// <summary>
    /// Together with isShoot_, decides in Click whether a press throws or shows item info.
    /// </summary>
    private bool isStart;
    private float scaleNumber;
    private bool isShoot_;
    private Texture awardSprite_;
    //避免重复点击
    private bool b_isClicked = false;
    // Use this for initialization
    void Start()
    {
        isStart = false;
        scaleNumber = transform.localScale.x;
        // Found from the parents at start; the public loadData replaces it with the instance it is
        // given.
        snowBallWar_ = UIExtend.CCFindInParents<SnowBallWar>(this);
        buttonAward.onClick.AddListener(Click);
    }
    /// <summary>
    /// 设置动态
    /// </summary>
    public void setIsStart()
    {
        isStart = true;
        awardObj_.transform.localScale = Vector3.zero;
        // Hides the reward object, then scales the slot down to 0 and back up to its original
        // scale.
        transform.runAction(new CCSequence(new CCScaleTo(0f, 0.25f), new CCScaleTo(scaleNumber, 0.25f)));
    }
    /// <summary>
    /// 动作正常结束
    /// </summary>
    public void isEnd()
    {

        isStart = false;
        awardObj_.transform.runAction(new CCSequence(new CCScaleTo(0.5f, 0.25f)));
    }
    //数据加载
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="isShoot">是否打靶</param>
    [IDTag(1)]
    public void loadData(int index, ItemGroupItem data, SnowBallWar snowBallWar,
        bool start = true, bool isLook = false, bool isShoot = true, int displayeId = -99)
    {
        index_ = index;
        this.itemGroupItem_ = data;
        this.snowBallWar_ = snowBallWar;
        // Resolves to the private overload, which sets the text to the bare number; the next line
        // replaces it with the "x" form, so the order matters.
        loadData(data.type, data.id, data.number);
        text_.text = "x" + data.number.ToString();
        isShoot_ = isShoot;
        isStart = start;
        // The halo shows only when the slot is both shootable and started.
        Gx_.gameObject.SetActive(isShoot && isStart);
        // A looked-at slot that is not shootable is tinted grey; every other case resets both
        // materials to white.
        if (isLook && !isShoot_)
        {
            award_.materials[0].color = new Color(0.5f, 0.5f, 0.5f);
            bgMesh_.materials[0].color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            award_.materials[0].color = Color.white;
            bgMesh_.materials[0].color = Color.white;
        }
        if (start == false)
        {
            // A slot loaded as not started scales its reward to 1.0 and then to 0.5.
            awardObj_.transform.runAction(new CCSequence(new CCScaleTo(1.0f, 0.25f), new CCScaleTo(0.5f,0.25f)));
        }
        if (isLook)
        {

            // With the default displayeId of -99 this never matches, so only an explicit
            // non-negative id triggers the flash.
            if (displayeId >= 0 && index == displayeId)
            {
                if (!displayeFx_.gameObject.activeSelf)
                {
                    displayeFx_.gameObject.SetActive(true);
                }
                displayeFx_.Play();
                // The reward scales to 0.5 after a 0.5 delay, so it follows the flash.
                awardObj_.transform.runAction(new CCSequence(new CCDelayTime(0.5f), new CCScaleTo(0.5f, 0.25f)));

            }
            else
            {
                awardObj_.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }
        else
        {
            // When not looking, the reward stays hidden at zero scale.
            awardObj_.transform.localScale = Vector3.zero;
        }
    }

    [IDTag(0)]
    private void loadData(ClassType itemType, int itemId, int itemNumber)
    {
        // Cleared on every load; only the debris types turn it back on below.
        Debris_.gameObject.SetActive(false);
        if (itemType == ClassType.Card)
        {
            var itemInfo = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemId);
            GM.current.createTextrue<Card>(itemInfo.resId.ToString());
            awardSprite_ = GM.current.createTextrue(itemType, itemInfo.resId);
        }
        if (itemType == ClassType.FetterLevelUpDebris)
        {
            Item _item=CCEntityFactory.create(itemType, itemId) as Item;
            awardSprite_ = GM.current.createTextrue(itemType, _item.resId);
        }
        if (itemType == ClassType.Armor ||
            itemType == ClassType.ArmorDebris ||
            itemType == ClassType.CardSoulStone ||
            itemType == ClassType.ConsumeItem ||
            itemType == ClassType.ConsumeItemDebris ||
            itemType == ClassType.DesignScroll ||
            itemType == ClassType.DesignScrollDebris ||
            itemType == ClassType.FreeArmorDebris ||
            itemType == ClassType.FreeArmorMaterial)
        {
            var item = CCEntityFactory.create(itemType, itemId) as Item;
            awardSprite_ = GM.current.createTextrue(itemType, item.resId);
        }
        // These debris types also match the previous check, so their texture is replaced here
        // using the item's own type, and the debris marker is shown.
        if (itemType == ClassType.ArmorDebris ||
          itemType == ClassType.CardSoulStone ||
          itemType == ClassType.ConsumeItemDebris ||
          itemType == ClassType.DesignScrollDebris ||
          itemType == ClassType.FreeArmorDebris)
        {
            var item = CCEntityFactory.create(itemType, itemId) as Item;
            awardSprite_ = GM.current.createTextrue(item.type, item.resId);
            Debris_.gameObject.SetActive(true);
        }
        if (itemType == ClassType.Money || itemType == ClassType.Diamond
            ||itemType==ClassType.TacticsMoney||
            itemType == ClassType.ClubExp ||
            itemType == ClassType.Energy ||
            itemType == ClassType.PopularityNumbers ||
            itemType == ClassType.LeagueCount ||
            itemType == ClassType.SocietyCount ||
            itemType == ClassType.ExpeditionMoney ||
            itemType == ClassType.GoldenAwardsCount ||
            itemType == ClassType.VIPExp ||
            itemType == ClassType.SocietySum ||
            itemType == ClassType.SocietyLeaguePoints ||
            itemType == ClassType.SocietyReputationPoints ||
            itemType == ClassType.SocietyMoney)
        {
            awardSprite_ = GM.current.createTextrue(itemType);
        }
        if (itemType == ClassType.SecretaryCloth)
        {
            var _assistantJersey = CCEntityFactory.create<AssistantJersey>(itemId);
            awardSprite_ = GM.current.createTextrue<AssistantJersey>(_assistantJersey.badgeId.ToString());
        }
        if(itemType == ClassType.SecretaryFashionCloth)
        {
            var _assistantJerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(itemId);
            awardSprite_ = GM.current.createTextrue<AssistantJerseyFashion>(_assistantJerseyFashion.badgeId.ToString());
        }
        // Only Badge and Jersey form an else-if pair; all other checks are independent, and a type
        // that matches none leaves awardSprite_ holding the previous texture.
        if (itemType == ClassType.Badge)
        {
            var _clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemId);
            awardSprite_ = GM.current.createTextrue((ClassType)_clubTeamLogo.resType,_clubTeamLogo.resId);
        }
        else if(itemType == ClassType.Jersey)
        {
            var _cardJersey= CCEntityFactory.create<CardJersey>(itemId);
            awardSprite_ = GM.current.createTextrue<CardJersey>(_cardJersey.resId.ToString());
        }
        award_.materials[0].mainTexture = awardSprite_;
        text_.text = itemNumber.ToString();
    }
    private void Click()
    {
        // A press that arrives while the flag is set is ignored; shootClick and buttonClick clear
        // it again before doing their work.
        if (b_isClicked)
        {
            return;
        }
        b_isClicked = true;
        CMM.current.playSoundEffect("Audio/SnowBall/dianji");
        if (isStart&&isShoot_)
        {
            shootClick();
        }
        else
        {
            buttonClick();
        }
    }
    private void shootClick()
    {
        b_isClicked = false;
        snowBallWar_.exeAnimator(gameObject, misspos_,index_, speed, time,actionIndex);
    }
    private void buttonClick()
    {
        b_isClicked = false;
        CMM.current.ui.show<CommonTip>().loadData(itemGroupItem_.type,itemGroupItem_.id);
    }

   
}
