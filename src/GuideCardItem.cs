/*
 * A card tile in a guide list. loadDate builds a Card from an id and fills its colour, name,
 * country, avatar, position, club and compose-year displays. It then turns on the child particle
 * effects and hides fx_. Clicking tells the GuideCaptionCardBoard ancestor which card and item
 * were picked, then shows fx_ again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideCardItem : MonoBehaviour
{
    /// <summary>
    /// 全卡颜色
    /// </summary>
    [SerializeField] protected Image colorImage_;
    /// <summary>
    /// 卡片颜色
    /// </summary>
    [SerializeField] protected Image colorItemImage_;
    /// <summary>
    /// 卡片名字
    /// </summary>
    [SerializeField] protected Text nameText_;
    /// <summary>
    /// 国家
    /// </summary>
    [SerializeField] protected Image countryImage_;
    /// <summary>
    /// 卡片大头像
    /// </summary>
    [SerializeField] protected Image avatarImage_;
    /// <summary>
    /// 卡片位置1
    /// </summary>
    [SerializeField] protected Text position1Text_;
    /// <summary>
    /// 卡片年份
    /// </summary>
    [SerializeField] protected Image composeYear_;
    /// <summary>
    /// 卡片按钮
    /// </summary>
    [SerializeField] private Button btn_;
    /// <summary>
    /// 卡片状态
    /// </summary>
    [SerializeField] private GameObject fx_;
    /// <summary>
    /// 卡片相关联的俱乐部名字
    /// </summary>
    [SerializeField] protected Text clubText_;
    /// <summary>
    /// 卡片ID
    /// </summary>
    private int cardId_;

    void Start()
    {
        //卡片btn添加事件
        btn_.onClick.AddListener(Click);
    }

    /// <summary>
    /// 卡片点击事件
    /// </summary>
    private void Click()
    {
        // The ancestor board receives both the card id and this item. Start must have added this
        // listener beforehand.
        CMM.current.playSoundEffect("Audio/hitButton");
        //传递数据
        GetComponentInParent<GuideCaptionCardBoard>().changeCard(cardId_, this);
        //显示外观状态
        closeFx(true);
    }

    /// <summary>
    /// 是否显示卡片外观状态
    /// </summary>
    /// <param name="showFx">false：不显示        /         true：显示</param>
    public void closeFx(bool showFx)
    {
        // Despite the method name, true shows fx_ and false hides it.
        fx_.SetActive(showFx);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="cardId">卡片ID</param>
    public void loadDate(int cardId)
    {
        //创建传入ID的球员卡
        Card card = CCEntityFactory.create<Card>(cardId);
        //赋值卡片ID
        cardId_ = cardId;
        //计算卡片能力值
        int ability = GM.current.playerClub.getCardFIFAAbility(card, true);
        // The FIFA ability value picks the colour sprites. For example, ability 3 gives keys 3 and
        // 103, and a composed card with ability 3 gives keys 13 and 113.
        if (card.composeId == 0)//id=0表示当前卡片不是合成卡片
        {
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(ability);//加载卡片颜色
            colorItemImage_.sprite = CMM.current.ui.createSprite<CardColor>(ability + 100);//加载卡片颜色状态
        }
        else//证明当前卡片是合成卡片
        {
            int index = 10 + ability;
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(index);//加载合成卡片颜色
            colorItemImage_.sprite = CMM.current.ui.createSprite<CardColor>(index + 100);//加载合成卡片颜色状态
        }
        nameText_.text = card.name;//显示球员名字
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);//通过加载图片信息显示国家
        avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);//更换球员大头像
        position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);//设置显示卡片位置
        position1Text_.color = CardPositionExtend.mini(card.footballerPosition1).color();//设置显示卡片位置的颜色
        // A CaptionClub is created from the same cardId to supply the club text.
        clubText_.text = CCEntityFactory.create<CaptionClub>(cardId).groupMemo;//设置卡片相关联的俱乐部名字的显示
        // The year badge depends on composeYear, which is checked separately from the composeId
        // test above.
        if (card.composeYear != 0)//如果合成时间不为0,则就是合成卡，则设置合成卡的时间显示
        {
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else//反之关闭合成时间显示
        {
            composeYear_.gameObject.SetActive(false);
        }
        // 开启卡背粒子效果
        SetParticlesSystems[] fx_list = transform.GetComponentsInChildren<SetParticlesSystems>();
        // GetComponentsInChildren returns an empty array rather than null when nothing is found,
        // and by default it skips inactive children, so the loop may run zero times.
        if (fx_list != null)
        {
            for (int i = 0, cnt = fx_list.Length; i < cnt; i++)
            {
                fx_list[i].SetParticle(true);
            }
        }
        // fx_ is hidden after every load, so no tile starts out marked until it is clicked.
        fx_.SetActive(false);
    }
}
