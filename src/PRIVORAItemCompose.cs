/*
 * Runs a compose panel. `loadData` shows a recipe tree's target, up to three ingredient slots and
 * the price. A click checks materials and starts a coroutine that checks money and sends the
 * compose request through `PRIVORAComposeItemWrapper`. On success it applies the result, reloads
 * the panel and flies the ingredient icons onto the target before spawning the effect. `isExe`
 * blocks repeat clicks while a request is pending and is cleared on each exit path and on disable.
 * When the tree has a parent, the enclosing output board is told to go back at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix;
using IFix.Core;

public class PRIVORAComposeItemWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAClassType itemType = PRIVORAClassType.PRIVORAConsumeItem;

    [PRIVORAAsyncRequest]
    public int itemId = -99;

    /// <summary>
    /// The route names the server handler this request is sent to.
    /// </summary>
    public PRIVORAComposeItemWrapper()
    {
        route = "game.itemHandler.compositePRIVORAItem";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // After the base applies the response, a push event lets guild-task listeners refresh.
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateGuildTask");
    }
}

public class PRIVORAItemCompose : MonoBehaviour
{
    [SerializeField]
    private PRIVORAItemComposeDisplayItem target_;

    [SerializeField]
    private PRIVORAItemComposeDisplayItem left_;

    [SerializeField]
    private PRIVORAItemComposeDisplayItem center_;

    [SerializeField]
    private PRIVORAItemComposeDisplayItem right_;

    [SerializeField]
    private Transform horiLine_;

    [SerializeField]
    private Text price_;

    [SerializeField]
    private Button comButton_;

    [SerializeField]
    private Text comText_;

    [SerializeField]
    private RectTransform animationImages_;

    private PRIVORAItemComTree ct_;

    private bool isExe;

    void Start()
    {
        comButton_.onClick.AddListener(click);
    }

    // Coroutines stop when the panel is deactivated, so the running flag is cleared here.
    void OnDisable()
    {
        isExe = false;
    }

    public void loadData(PRIVORAItemComTree ct)
    {
        ct_ = ct;
        var ctChildren = ct.children;
        target_.loadData(ct);
        // One child uses only the center slot, two use left and right, and three use all slots.
        // Any other count leaves the slots as they were, but the price is still updated.
        if (ctChildren.Length == 1)
        {
            horiLine_.gameObject.SetActive(false);
            left_.gameObject.SetActive(false);
            right_.gameObject.SetActive(false);
            center_.gameObject.SetActive(true);
            center_.loadData(ctChildren[0]);
        }
        else if (ctChildren.Length == 2)
        {
            horiLine_.gameObject.SetActive(true);
            left_.gameObject.SetActive(true);
            right_.gameObject.SetActive(true);
            center_.gameObject.SetActive(false);
            left_.loadData(ctChildren[0]);
            right_.loadData(ctChildren[1]);
        }
        else if (ctChildren.Length == 3)
        {
            horiLine_.gameObject.SetActive(true);
            left_.gameObject.SetActive(true);
            right_.gameObject.SetActive(true);
            center_.gameObject.SetActive(true);
            left_.loadData(ctChildren[0]);
            center_.loadData(ctChildren[1]);
            right_.loadData(ctChildren[2]);
        }

        price_.text = ct.costMoney.ToString();
    }

    private void click()
    {
        // Ignores clicks while a compose is in progress.
        if (isExe)
            return;
        isExe = true;
        if (ct_.canBeComposed())
        {
            StartCoroutine(IeClick());
            CMM.current.playSoundEffect("Audio/itemCompose");
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("材料不足, 请再收集一些吧"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            // The flag is cleared here because no coroutine was started to clear it.
            isExe = false;
        }

    }

    private IEnumerator iEnumerator;

    /// <summary>
    /// `iEnumerator` is never reset, so from the second compose on, this stops the previous run and
    /// destroys any cloned icons left under `animationImages_`.
    /// </summary>
    private IEnumerator IeClick()
    {
        if (iEnumerator != null)
        {
            StopCoroutine(iEnumerator);
            Image[] images = animationImages_.GetComponentsInChildren<Image>();
            for (int i = 0, t = images.Length; i < t; ++i)
            {
                Destroy(images[i].gameObject);
            }
        }
        iEnumerator = composite();
        yield return StartCoroutine(iEnumerator);
    }

    private IEnumerator composite()
    {
        // Players at level 12 or above are offered the currency panel; lower levels only get a
        // message.
        if (ct_.costMoney > DFCGM.current.PRIVORAPlayerClub.money)
        {
            if (DFCGM.current.PRIVORAPlayerClub.level >= 12)
            {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").
                    loadData(PRIVORAClassType.Money, string.Format(DFCI.DFClocalize("金币不足(需要{0}金币)，使用点金手？"), ct_.costMoney));
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("金币不足(需要{0}金币), 无法合成！"), ct_.costMoney), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExe = false;
            yield break;
        }
        var wrapper = new PRIVORAComposeItemWrapper();
        wrapper.itemId = ct_.itemId;
        // The request type comes from the first child. When that child is armor debris or design
        // scroll debris, its type is sent instead of the target's type.
        var children = ct_.children[0];
        var type = children.itemType;
        var itemType = ct_.itemType;
        if (type == PRIVORAClassType.PRIVORAArmorDebris || type == PRIVORAClassType.PRIVORADesignScrollDebris)
            itemType = type;
        wrapper.itemType = itemType;
        yield return StartCoroutine(wrapper.sync());
        // On a server error, only the flag is cleared and local data is left untouched.
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        // Memory is synced before `loadData`, so the reloaded counts and price reflect the new
        // inventory.
        wrapper.syncToMemory();
        loadData(ct_);
        // The flag is cleared before the animation, so a new click can start during it. `IeClick`
        // then stops this coroutine and clears its clones.
        isExe = false;

        var arr = new PRIVORAItemComposeDisplayItem[] { left_, center_, right_ };
        Vector2 end = (target_.transform as RectTransform).anchoredPosition;
        var cloneLst = new List<GameObject>();
        foreach (var item in arr)
        {
            // Each visible slot's avatar is cloned with centered anchors and the slot's size. The
            // clone is reparented under the animation layer and placed at the slot's world
            // position. It then moves to the target's anchored position and scales to 1.1 over 0.2
            // seconds.
            if (item.gameObject.activeSelf)
            {
                var img = item.getAvatar();
                var cloneImg = GameObject.Instantiate(img.gameObject);
                var trans = cloneImg.transform as RectTransform;
                trans.anchorMin = Vector2.one * 0.5f;
                trans.anchorMax = Vector2.one * 0.5f;
                trans.sizeDelta = new Vector2(img.rectTransform.rect.width, img.rectTransform.rect.height);
                cloneImg.transform.SetParent(animationImages_.transform, false);
                trans.position = item.transform.position;
                cloneLst.Add(cloneImg);
                trans.runAction(new CCSpawn(new CCMoveToAP(end, 0.2f), new CCScaleCurrentTo(1.1f, 0.2f),
                    new CCCallFunc(() => {
                                        Destroy(cloneImg);
                    })));

            }
        }
        // The wait is slightly longer than the 0.2-second actions; the clones still listed are
        // then destroyed.
        yield return new WaitForSeconds(0.22f);
        foreach (var item in cloneLst)
        {
        
            Destroy(item);
        }
        // The effect is spawned under the target and removes itself after 0.6 seconds.
        CMM.current.ui.show<PRIVORAArmorComFX>("Prefabs/UI/Compose/", target_.transform);
        yield return new WaitForSeconds(0.8f);
        if (ct_.parent != null)
        {
            this.PRIVORAFindInParents<PRIVORAItemOutputBoard>().SendMessage("backClick");
        }
    }
}
