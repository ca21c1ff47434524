/*
 * Shows one composition recipe, made of the target, up to three ingredient slots and the money
 * cost, and runs the compose when its button is pressed. comClick checks isExe and canBeComposed
 * and then starts IEComClick. IEComClick stops any earlier composite run and starts IEComposite.
 * IEComposite checks money, sends a FreeArmorComposeWrapper request, syncs the result into memory
 * and redraws the recipe with loadData. It then flies the ingredient icons to the target and asks
 * the parent board's armor list to refresh. isExe is shared by these steps and by OnDisable, so a
 * second press is ignored until a step clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeArmorCompose : MonoBehaviour {

    #region Unity lifeclysis
    private void Start() {
        comButton_.onClick.AddListener( comClick );
    }

    // Coroutines stop when the panel is deactivated, so the running flag is cleared here.
    private void OnDisable() {
        isExe = false;
    }
    #endregion

    public void SetParent(BallerInfoBoard ballerInfoBoard) {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    /// <summary>
    /// The layout depends on the ingredient count: one uses the centre slot alone, two use left and
    /// right, and three use all three slots. The horizontal line shows only for two or more. Any
    /// other count leaves the slots as they were, while the price is still updated.
    /// </summary>
    public void loadData( ItemComTree ct ) {
        this.ct_ = ct;
        ItemComTree[] children = ct.children;
        target_.loadData( ct );
        horiLine_.gameObject.SetActive( children.Length > 1 );
        if ( children.Length == 1 ) {
            left_.gameObject.SetActive( false );
            right_.gameObject.SetActive( false );
            center_.gameObject.SetActive( true );
            center_.loadData( children[0] );
        }
        else if ( children.Length == 2 ) {
            left_.gameObject.SetActive( true );
            right_.gameObject.SetActive( true );
            center_.gameObject.SetActive( false );
            left_.loadData( children[0] );
            right_.loadData( children[1] );
        }
        else if ( children.Length == 3 ) {
            left_.gameObject.SetActive( true );
            right_.gameObject.SetActive( true );
            center_.gameObject.SetActive( true );
            left_.loadData( children[0] );
            center_.loadData( children[1] );
            right_.loadData( children[2] );
        }
        price_.text = ct.costMoney.ToString();
    }

    [SerializeField]
    protected FreeArmorComDisplayItem target_;
    [SerializeField]
    protected FreeArmorComDisplayItem left_;
    [SerializeField]
    protected FreeArmorComDisplayItem center_;
    [SerializeField]
    protected FreeArmorComDisplayItem right_;
    [SerializeField]
    protected Transform horiLine_;
    [SerializeField]
    protected Text price_;
    [SerializeField]
    protected Button comButton_;
    [SerializeField]
    protected Text comText_;
    [SerializeField]
    protected RectTransform animationImages_;
    private ItemComTree ct_;

    private BallerInfoBoard ballerInfoBoard_;

    private bool isExe = false;

    private void comClick() {
        // The flag is set before the check, so a double press while the request is pending starts
        // only one compose. This branch, each early exit of IEComposite and its success path all
        // clear it.
        if ( isExe ) return;
        isExe = true;

        if ( ct_.canBeComposed() ) {
            StartCoroutine( IEComClick() );
            CMM.current.playSoundEffect( "Audio/itemCompose" );
        }
        else {
            CMM.current.ui.showSingletonMessage( l.localize( "材料不足, 请再收集一些吧" ), 1.5f );
            CMM.current.playSoundEffect( "Audio/waringEffect" );
            isExe = false;
        }
    }

    private IEnumerator compositeIEnumerator;

    private IEnumerator IEComClick() {
        // isExe is cleared before the animation ends, so an earlier run can still be animating.
        // That run is stopped, and its leftover clone images under animationImages_ are destroyed
        // before the new one starts.
        if ( compositeIEnumerator != null ) {
            this.StopCoroutine( compositeIEnumerator );
            UnityEngine.UI.Image[] animationImgs = animationImages_.GetComponentsInChildren<UnityEngine.UI.Image>();
            for ( int i = 0; i < animationImgs.Length; i++ ) {
                Destroy( animationImgs[i].gameObject );
            }
        }
        compositeIEnumerator = IEComposite();
        yield return this.StartCoroutine( compositeIEnumerator );
    }

    private IEnumerator IEComposite() {
        // Money is checked before any request is sent. At player level 12 or above, a currency
        // dialog replaces the plain message.
        if ( ct_.costMoney > GM.current.playerClub.money ) {
            if ( GM.current.playerClub.level >= 12 ) {
                CMM.current.ui.show<CurrencyNotEnough>().loadData( ClassType.Money, string.Format( l.localize( "金币不足(需要{0}金币)，使用点金手？" ), ct_.costMoney ) );
            }
            else {
                CMM.current.ui.showSingletonMessage( string.Format( l.localize( "金币不足(需要{0}金币), 无法合成！" ), ct_.costMoney ), 1.5f );
            }
            CMM.current.playSoundEffect( "Audio/waringEffect" );
            isExe = false;
            yield break;
        }

        FreeArmorComposeWrapper fcw = new FreeArmorComposeWrapper();
        fcw.itemId = ct_.itemId;
        fcw.itemType = ct_.itemType;
        // Waits for the server reply. On an error the flag is released and nothing is changed
        // locally.
        yield return StartCoroutine( fcw.sync() );
        if ( fcw.hasServerError ) {
            isExe = false;
            yield break;
        }

        //同步数据
        fcw.syncToMemory();
        //刷新界面
        loadData( ct_ );
        // The flag is released here, before the animation, so another compose can start while the
        // animation plays; IEComClick handles that overlap.
        isExe = false;

        #region 动效
        // Each visible ingredient slot gets a copy of its avatar, placed at the slot's world
        // position under animationImages_. The copy moves to the target's anchored position and
        // scales to 1.1 over 0.2 s. Centre anchors and the copied rect size keep the clone the
        // same size after it is parented with worldPositionStays false.
        ArmorDebrisDisplayItem[] childrenCom = new ArmorDebrisDisplayItem[] { left_, center_, right_ };
        Vector2 target = ( target_.transform as RectTransform ).anchoredPosition;
        List<GameObject> cloneImgs = new List<GameObject>();
        foreach ( var item in childrenCom ) {
            if ( item.gameObject.activeSelf ) {
                Image img = item.getAvatar();
                GameObject cloneImg = Instantiate( img.gameObject );
                RectTransform trans = cloneImg.transform as RectTransform;
                trans.anchorMin = Vector2.one * .5f;
                trans.anchorMax = Vector2.one * .5f;
                trans.sizeDelta = new Vector2( img.rectTransform.rect.width, img.rectTransform.rect.height );
                cloneImg.transform.SetParent( animationImages_.transform, false );
                trans.position = item.transform.position;
                cloneImgs.Add( cloneImg );
                trans.runAction(
                    new CCSpawn(
                        new CCMoveToAP( target, .2f ),
                        new CCScaleCurrentTo( 1.1f, .2f ),
                        new CCCallFunc( () => {
                            Destroy( cloneImg );
                        } )
                        )
                    );
            }
        }
        // 0.22 s is slightly longer than the 0.2 s move. Destroying the listed clones afterwards
        // removes any that are still present.
        yield return new WaitForSeconds( .22f );
        foreach ( var item in cloneImgs ) {
            Destroy( item );
        }

        CMM.current.ui.show<ArmorComFX>( target_.transform );
        yield return new WaitForSeconds( .8f );
        #endregion

        // Without a parent from SetParent nothing is refreshed. With one, the armor list rebuilds
        // using its last selected type.
        if ( ballerInfoBoard_ != null ) {
            ballerInfoBoard_.ballerFreeArmorsBoard_.RefreshCurrentType();
        }
    }
}
