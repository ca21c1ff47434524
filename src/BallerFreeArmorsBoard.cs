/*
 * Lists the player's owned free armors (number above zero) and the armor debris and armor
 * materials in the bag as FreeArmorItem tiles, filtered by the armor-type toggle that is on.
 * loadData stores the card and drives OnToggleClick for the first toggle. Every toggle change also
 * reaches OnToggleClick, which reads the type from the toggle's name, builds the filtered lists
 * and hands them to reload. reload keeps a single rebuild coroutine in reloadCoroutine_.
 * RefreshCurrentType repeats the same filtering with the stored lastType, and the board given to
 * SetParent is passed on to every tile.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class BallerFreeArmorsBoard : BalerInfoBoardBase {

    #region Unity lifeclysis
    /// <summary>
    /// Each listener captures its own toggle local, so the shared handler knows which toggle fired.
    /// </summary>
    private void Start() {
        for ( int i = 0; i < freeArmorTypeToggles_.Length; i++ ) {
            Toggle toggle = freeArmorTypeToggles_[i];
            toggle.onValueChanged.AddListener( ( value ) => {
                OnToggleClick( toggle, value );
            } );
        }
    }
    #endregion

    /// <summary>
    /// Toggle names must be integer strings, because int.Parse throws on any other name. A toggle
    /// turning off does nothing; only the one turning on triggers a rebuild.
    /// </summary>
    public void OnToggleClick( Toggle toggle, bool value ) {
        if ( value ) {
            int type = int.Parse( toggle.name );
            // Re-selecting the type already shown does nothing; loadData resets lastType first,
            // so it always rebuilds the list.
            if ( type == lastType ) {
                return;
            }
            //背包中的神装
            List<FreeArmor> tmpFreeArmors = new List<FreeArmor>();
            if ( GM.current.playerClub.freeArmors != null )
                tmpFreeArmors = GM.current.playerClub.freeArmors.Where( a => a.number > 0 ).ToList();
            //背包中的神装碎片和神装材料
            List<Item> tmpItems = new List<Item>();
            if ( GM.current.playerClub.items != null )
                tmpItems = GM.current.playerClub.items.Where( a => a.number > 0 && ( a.type == ClassType.FreeArmorDebris || a.type == ClassType.FreeArmorMaterial ) ).ToList();
            // A positive type, for example 3, keeps only armors with armorType 3 and debris with
            // armorType 3, so materials drop out of the filtered view. Type 0 or a negative name
            // shows all armors, debris and materials unfiltered.
            if ( type > 0 ) {
                List<FreeArmor> typeArmors = tmpFreeArmors.Where( f => f.armorType == type ).ToList();
                List<Item> typeDebris = new List<Item>();
                for ( int i = 0; i < tmpItems.Count; i++ ) {
                    Item item = tmpItems[i];
                    // The cast relies on every item of type FreeArmorDebris being a
                    // FreeArmorDebris instance; the type test runs first, so materials are never
                    // cast.
                    if ( item.type == ClassType.FreeArmorDebris && ( ( ( FreeArmorDebris ) item ).armorType == type ) ) {
                        typeDebris.Add( item );
                    }
                }

                reload( card_, typeArmors, typeDebris );
            }
            else {
                reload( card_, tmpFreeArmors, tmpItems );
            }
            // Storing the type lets RefreshCurrentType later repeat exactly this filter.
            lastType = type;
        }
    }

    /// <summary>
    /// OnToggleClick is called directly rather than by setting isOn, so the list is rebuilt even
    /// when toggle 0 is already on and would raise no change event. The card must be stored first,
    /// because every tile receives it.
    /// </summary>
    public override void loadData( Card card ) {
        card_ = card;
        Toggle toggle = freeArmorTypeToggles_[0];
        lastType = -1;
        OnToggleClick( toggle, true );
    }

    public void SetParent(BallerInfoBoard ballerInfoBoard) {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    /// <summary>
    /// Stopping the earlier coroutine keeps two rebuilds from appending tiles to the same content
    /// at the same time.
    /// </summary>
    private void reload( Card card, List<FreeArmor> freeArmors, List<Item> items ) {
        if ( reloadCoroutine_ != null ) {
            StopCoroutine( reloadCoroutine_ );
        }
        reloadCoroutine_ = StartCoroutine( IEReload( card, freeArmors, items ) );
    }

    /// <summary>
    /// Rebuilds one tile per frame, armors first and then debris and materials; a second reload
    /// started mid-way stops the earlier coroutine before clearing the content.
    /// </summary>
    private IEnumerator IEReload( Card card, List<FreeArmor> freeArmors, List<Item> items ) {
        // Clearing here also removes the tiles left by an earlier run that was stopped part-way.
        this.itemContent_.CCRemoveAllChildren();
        if ( freeArmors != null ) {
            for ( int i = 0; i < freeArmors.Count; i++ ) {
                FreeArmor item = freeArmors[i];
                FreeArmorItem clbw = CMM.current.ui.show<FreeArmorItem>( this.itemContent_ );
                clbw.SetParent(this.ballerInfoBoard_);
                clbw.loadData( card, item, true );
                yield return new WaitForEndOfFrame();
            }
        }
        if ( items != null ) {
            for ( int i = 0; i < items.Count; i++ ) {
                Item bagItem = items[i];
                FreeArmorItem clbw = CMM.current.ui.show<FreeArmorItem>( itemContent_ );
                clbw.SetParent(this.ballerInfoBoard_);
                clbw.loadData( card, bagItem, true );
                yield return new WaitForEndOfFrame();
            }
        }
        yield return new WaitForEndOfFrame();

    }

    #region 借用外部调用
    /// <summary>
    /// Setting isOn sends the change through the listener added in Start; a toggle that is already
    /// on raises no event and so causes no reload. Types outside 0..6 are ignored, and index 6
    /// needs at least seven toggles in the array.
    /// </summary>
    public void ShowByType( int type ) {
        if ( type >= 0 && type <= 6 ) {
            freeArmorTypeToggles_[type].isOn = true;
        }
    }

    /// <summary>
    /// 刷新当前类型的神装界面
    /// </summary>
    public void RefreshCurrentType() {
        //背包中的神装
        List<FreeArmor> tmpFreeArmors = new List<FreeArmor>();
        if ( GM.current.playerClub.freeArmors != null )
            tmpFreeArmors = GM.current.playerClub.freeArmors.Where( a => a.number > 0 ).ToList();
        //背包中的神装碎片和神装材料
        List<Item> tmpItems = new List<Item>();
        if ( GM.current.playerClub.items != null )
            tmpItems = GM.current.playerClub.items.Where( a => a.number > 0 && ( a.type == ClassType.FreeArmorDebris || a.type == ClassType.FreeArmorMaterial ) ).ToList();
        // lastType is -1 before the first load and 0 for the unfiltered view, so both take the
        // else branch and show everything.
        if ( lastType > 0 ) {
            List<FreeArmor> typeArmors = tmpFreeArmors.Where( f => f.armorType == lastType ).ToList();
            List<Item> typeDebris = new List<Item>();
            for ( int i = 0; i < tmpItems.Count; i++ ) {
                Item item = tmpItems[i];
                if ( item.type == ClassType.FreeArmorDebris && ( ( ( FreeArmorDebris ) item ).armorType == lastType ) ) {
                    typeDebris.Add( item );
                }
            }
            reload( card_, typeArmors, typeDebris );
        }
        else {
            reload( card_, tmpFreeArmors, tmpItems );
        }
    }
    #endregion


    [SerializeField]
    public RectTransform itemContent_;
    [SerializeField]
    public Toggle[] freeArmorTypeToggles_;

    // --- Variables ---
    private int lastType = -1;
    private BallerInfoBoard ballerInfoBoard_;
    private Card card_;
    /// <summary>
    /// Handle of the running rebuild, kept so that reload can stop it before starting another.
    /// </summary>
    private Coroutine reloadCoroutine_;
}
