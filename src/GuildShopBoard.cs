/*
 * Fills a shop board with the player's club shop items. On start or when the guild tab is clicked,
 * sendMsg waits one frame, syncs through a GuildShopWrapper, copies the result into memory, then
 * calls the base init. A server error closes the board instead. The second tab checks
 * isHaveQiuChang and then isCanBuy, showing a tip and stopping on the first one that fails.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuildShopBoard : ShopBoard
{

    [SerializeField] protected Button GuildShopButton_;
    [SerializeField] protected Button QiuShopButton_;
    [SerializeField] protected Text MoneyText_;
    [SerializeField] protected Image TopdisableImage;
    [SerializeField] protected Image TopImage;
    [SerializeField] protected Image BottomdisableImage;
    [SerializeField] protected Image BottomImage;

    private bool isCanBuy;
    public bool isHaveQiuChang;
    private static GuildShopBoard instance_;

    /// <summary>
    /// Returns the stored instance, or null when none is stored.
    /// </summary>
    public static GuildShopBoard getInstace()
    {        
        if (instance_ != null)
        {
            return instance_;
        }

        return null;
    }

    private void Awake()
    {
        GuildShopButton_.onClick.AddListener(OnGuildShopClick);
        QiuShopButton_.onClick.AddListener(OnQiuShopClick);
    }

    private void Start()
    {
        StartCoroutine(sendMsg(SHOP_TYPE.GUILDSHOP));
    }

    IEnumerator sendMsg(SHOP_TYPE type)
    {
        yield return new WaitForEndOfFrame();
        // Without a club, nothing is requested and the board stays as it is.
        if (GM.current.playerClub != null)
        {

            GuildShopWrapper form = new GuildShopWrapper();
            form.shopType = (int) type;
            // hasServerError is read only after this round trip finishes.
            yield return StartCoroutine(form.sync());
            if (form.hasServerError)
            {
                UIExtend.CCClose(transform, true);
                yield break;
            }

            // init reads GM.current.playerClub.guildShopItemsContext, so this copy must come
            // first.
            form.syncToMemory();


            this.init(GM.current.playerClub.guildShopItemsContext, ShopBoardType.GuildShopBoard, ShopItemType.GuildShopItem);
        }
    }

    public bool isFirst = true;

    /// <summary>
    /// True shows the top image; false shows its disabled counterpart.
    /// </summary>
    void changeImageState(bool iscanuse)
    {
        TopImage.gameObject.SetActive(iscanuse);
        TopdisableImage.gameObject.SetActive(!iscanuse);
    }
    
    void OnGuildShopClick()
    {
        StartCoroutine(sendMsg(SHOP_TYPE.GUILDSHOP));
    }

    void OnQiuShopClick()
    {
        
        // A missing QiuChang shows tip 1103 before isCanBuy is checked, and tip 1101 shows only if
        // that check also fails.
        if (!isHaveQiuChang)
        {    
            CMM.current.ui.show<TipsBoard>(l.localize(GameUtil.GetDicByID(1103)));
            return;
        }
        
        if (!isCanBuy)
        {
            CMM.current.ui.show<TipsBoard>(l.localize(GameUtil.GetDicByID(1101)));
            return;
        }
        StartCoroutine(sendMsg(SHOP_TYPE.QIUCHANGSHOP));
    }

    protected IEnumerator reload(ItemsContext[] iteminfos)
    {
        // A null array leaves the current children in place.
        if (iteminfos == null)
        {
            yield break;
        }

        // Clears old entries so the list holds exactly one GuildShopItem per array element.
        UIExtend.CCRemoveAllChildren(contentTrans_);
        for (int index = 0, count = iteminfos.Length; index < count; index++)
        {
            ItemsContext info = iteminfos[index];
            GuildShopItem item = CMM.current.ui.show<GuildShopItem>(contentTrans_);
            item.loadData(info, ShopBoardType.GuildShopBoard);
        }
    }
}
