/*
 * Draws one reward cell for an item group entry. loadData resets the fetter images, then branches
 * on the entry's ClassType to choose the icon, the quality frame and, for fragment types, the
 * debris frame and fetter overlays. Tapping the cell plays a click sound and opens a CommonTip.
 * The tip is filled from the entity saved by the most recent loadData call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OneYuanItem : MonoBehaviour


    {
        [SerializeField]
        protected Image avatar_;//品质头像
        [SerializeField]
        protected Image itemImage_;//图像
        [SerializeField]
        protected Image qualityAvatar_;//品质头像

        [SerializeField]
        protected Image debirsAvatar_;//碎片头像


        [SerializeField]
        protected Text numText_;//数量

        [SerializeField]
        protected Button itemButton_;//按钮

        [SerializeField]
        protected Image fetterImage_;//羁绊图片

        [SerializeField]
        protected Image fetterIconImage_;//羁绊图标
        /// <summary>
        /// Saved by loadData and read by click; it keeps its last value when loadData is given
        /// null.
        /// </summary>
        private ItemGroupItem itemGroupItem_;
        private ClubTeamLogo clubTeamLogo_;

        void Start()
        {
            itemButton_.onClick.AddListener(click);
         
        }

        /// <summary>
        /// A badge opens the tip with its logo data and everything else by type and id.
        /// clubTeamLogo_ is set only by the Badge branch and is cleared when other data is loaded.
        /// </summary>
        void click()
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CommonTip commonTip = CMM.current.ui.show<CommonTip>();
            if (clubTeamLogo_ != null)
            {
            commonTip.loadData(clubTeamLogo_);
            }
            else
            {
            commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
            }
            
        }


        /// <summary>
        /// 加载物品数据
        /// </summary>
        /// <param name="itemGroupItem"></param>
        public void loadData(ItemGroupItem itemGroupItem)
        {
            // The fetter images are hidden before the null check, so a reused cell never shows
            // stale fetter art. Null input changes nothing else.
            fetterImage_.gameObject.SetActive(false);
            fetterIconImage_.gameObject.SetActive(false);
            if (itemGroupItem == null)
            {
                return;
            }
            this.itemGroupItem_ = itemGroupItem;
            this.clubTeamLogo_ = null;
            numText_.text = itemGroupItem.number.ToString();
            // The count label is left empty for a single item, so 5 shows "5" and 1 shows nothing.
            if (itemGroupItem.number == 1)
            {
              numText_.text = "";
            }
            
            ClassType type = itemGroupItem.type;
            if (type == ClassType.Card)//球员图库
            {
                // The card is found by a linear search over every Card entity. The quality id from
                // getCardFIFAAbility(card, true) picks the ItemColor frame.
                Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemGroupItem.id);
                this.itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
                debirsAvatar_.gameObject.SetActive(false);
                int qualityId = GM.current.playerClub.getCardFIFAAbility(card, true);
                this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, qualityId);
                this.qualityAvatar_.gameObject.SetActive(true);
            }
            else if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy ||
                type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
            {
                // Resource-like types use the generic sprite of their type and ItemColor frame 1.
                itemImage_.sprite = CMM.current.ui.createSprite(type);
                debirsAvatar_.gameObject.SetActive(false);
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
            }
            else if (type == ClassType.Armor || type == ClassType.ArmorDebris || type == ClassType.CardSoulStone ||
                type == ClassType.ConsumeItem || type == ClassType.ConsumeItemDebris || type == ClassType.DesignScroll || type == ClassType.DesignScrollDebris ||
                type == ClassType.FetterLevelUpDebris || type == ClassType.FreeArmorDebris || type == ClassType.FreeArmorMaterial)
            {
                // Item-like types take their sprite and quality from the Item entity. The debris
                // frame sprite is set for all of them, but the frame is shown only for the
                // fragment types checked below.
                Item item = CCEntityFactory.create(type, itemGroupItem.id) as Item;


                this.itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
                this.qualityAvatar_.gameObject.SetActive(true);
                this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);

                itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
                debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
                if (type == ClassType.ArmorDebris || type == ClassType.CardSoulStone ||
                    type == ClassType.ConsumeItemDebris || type == ClassType.DesignScrollDebris || type == ClassType.FreeArmorDebris)
                {
                    debirsAvatar_.gameObject.SetActive(true);
                    // A soul stone with id 99999 hides the debris frame again.
                    if (type == ClassType.CardSoulStone && item.id == 99999)
                    {
                        debirsAvatar_.gameObject.SetActive(false);
                    }
                }
                else {
                    debirsAvatar_.gameObject.SetActive(false);
                    if (type == ClassType.FetterLevelUpDebris)
                    {
                        fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
                        // Both fetter images are shown for fetter debris unless the id is 99999.
                        fetterImage_.gameObject.SetActive(item.id != 99999);
                        fetterIconImage_.gameObject.SetActive(item.id != 99999);
                    }
                }
            }
            else if(type == ClassType.Badge)
            {
                ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
                // The logo's resType is cast to ClassType to choose the sprite category for resId.
                itemImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
                debirsAvatar_.gameObject.SetActive(false);
                qualityAvatar_.gameObject.SetActive(true);
                // Badges and jerseys both use ItemColor frame 5.
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
                this.clubTeamLogo_ = clubTeamLogo;
            }else if(type == ClassType.Jersey)
            {
                CardJersey jersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
                itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(jersey.resId);
                debirsAvatar_.gameObject.SetActive(false);
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            }
            else
            {
                // Only the icon is replaced here. The quality and debris frames keep whatever
                // state the previous load left on this cell.
                itemImage_.sprite = CMM.current.ui.createSprite(type);
            }
        }

    }
