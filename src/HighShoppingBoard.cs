/*
 * Shows the shop-discount banner for activity 28 and sends the player to the shop that the
 * activity names. Each time the board is enabled, the button and banner are hidden while the
 * activity is fetched. The board then keeps the target shop type, downloads the banner image from
 * the game server, and shows the banner, the button and the date range. The go button opens the
 * matching shop board when the player's level meets that shop's opening level from ConstData. It
 * then closes the enclosing AllActivityBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HighShoppingBoard : MonoBehaviour {

    [SerializeField] private Button _goBtn;
    [SerializeField] private Text _time;
    [SerializeField] private Image _imgBg;
    private ShopBoardType shopType_;

	// Use this for initialization
	void Start () {
        _goBtn.onClick.AddListener(GoBtnClick);
	}

    void OnEnable()
    {
        StartCoroutine(Received());

        // They are hidden after the coroutine starts but before its first yield, so they stay
        // hidden until the request returns. A server error leaves them hidden, because the
        // coroutine exits before showing them.
        _goBtn.gameObject.SetActive(false);
        _imgBg.gameObject.SetActive(false);
    }

    IEnumerator Received()
    {
        ShopDiscountActivityInfo req = new ShopDiscountActivityInfo();
        req.activityId = 28;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();

        // GoBtnClick reads this saved value, so a click before the load finishes uses the field's
        // default or the previous load's value.
        shopType_ = req.shopType;

        // The image path has the form serverHost/channelType/ActivityImage_N.png, where N is
        // awardStartIndex; for example, index 3 gives ActivityImage_3.png under the channel
        // folder.
        string resPath = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/ActivityImage_" + req.awardStartIndex + ".png";
        // The current tick count makes each request URL different, so a cached copy of the image
        // is not reused.
        resPath = resPath + "?t=" + System.DateTime.Now.Ticks;

        yield return new WaitForEndOfFrame();
        WWW www = new WWW(resPath);
        yield return www;

        // If the download fails, the sprite is left unchanged but the banner and button are still
        // shown below.
        if (www.isDone && www.error == null)
        {
            Texture2D tex = www.texture;
            // Uses the whole texture with a centred pivot.
            Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            _imgBg.sprite = spr;
        }
        _goBtn.gameObject.SetActive(true);
        _imgBg.gameObject.SetActive(true);

        _time.text = string.Format("{0} 至 {1}", req.startTime, req.endTime);
    }

    void GoBtnClick()
    {
        // ConstData entry 1 supplies the opening levels checked below.
        ConstData constData = CCEntityFactory.create<ConstData>(1);
        if (shopType_ == ShopBoardType.ShopArenaBoard)
        {
            // The check is inclusive. For example, with shopArenaOpenLv 20, level 19 shows the
            // message and level 20 opens the shop.
            if (GM.current.playerClub.level >= constData.shopArenaOpenLv)
            {
                CMM.current.ui.show<ShopArenaBoard>();
                // Closes the AllActivityBoard found on this object or one of its parents, after
                // the shop has opened.
                transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format("等级达到{0}后开放", constData.shopArenaOpenLv), 1.5f);
            }
        }
        else if (shopType_ == ShopBoardType.ShopGoldenAwardsBoard)
        {
            if (GM.current.playerClub.level >= constData.shopGoldOpenLv)
            {
                CMM.current.ui.show<ShopGoldenAwardsBoard>();
                transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format("等级达到{0}后开放", constData.shopGoldOpenLv), 1.5f);
            }
        }
        else if (shopType_ == ShopBoardType.ShopLeagueBoard)
        {
            if (GM.current.playerClub.level >= constData.shopLeagueOpenLv)
            {
                CMM.current.ui.show<ShopLeagueBoard>();
                transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format("等级达到{0}后开放", constData.shopLeagueOpenLv), 1.5f);
            }
        }
        else if (shopType_ == ShopBoardType.ShopMysticBoard)
        {
            // The mystic, normal and rich shops open without any level check.
            CMM.current.ui.show<ShopMysticBoard>();
            transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
        }
        else if (shopType_ == ShopBoardType.ShopNormalBoard)
        {
            CMM.current.ui.show<ShopNormalBoard>();
            transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
        }
        else if (shopType_ == ShopBoardType.ShopRichBoard)
        {
            CMM.current.ui.show<ShopRichBoard>();
            transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
        }
        else if (shopType_ == ShopBoardType.ShopSocietyBoard)
        {
            if (GM.current.playerClub.level >= constData.shopSocietyOpenLv)
            {
                CMM.current.ui.show<ShopSocietyBoard>();
                transform.GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format("等级达到{0}后开放", constData.shopSocietyOpenLv), 1.5f);
            }
        }
    }
}
