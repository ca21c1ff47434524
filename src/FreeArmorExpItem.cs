/*
 * Shows one bag entry in the armor experience board and reports clicks on it back to that board.
 * loadData draws the item's sprites and name, shows quality pips or a count depending on the type,
 * and remembers the board. Update polls the board every frame and shows needFX while the board's
 * selectItem_ equals this item. A click plays a sound and, through a coroutine, asks the board to
 * show the item's introduction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeArmorExpItem : MonoBehaviour {

    #region Unity lifecyle
    private void Awake() {
        ItemButton_.onClick.AddListener( click );
    }

    #endregion

    #region Public methods
    public void loadData( Item item, BallerFreeArmorExpBoard boardParent ) {
        this.item_ = item;
        this.boardParent = boardParent;
        qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, item.qualityId );
        itemAvatar_.sprite = CMM.current.ui.createSprite( item.type, item.resId );
        debirsAvatar_.gameObject.SetActive( false );
        soulStoneAvatar_.gameObject.SetActive( false );
        // A FreeArmor shows pips instead of a count.
        qualityObj_.SetActive( item.type == ClassType.FreeArmor );
        count_.gameObject.SetActive( item.type != ClassType.FreeArmor );
        if ( item_.type == ClassType.FreeArmor ) {
            FreeArmor freeArmor = ( FreeArmor ) item_;
            for ( int i = 0; i < qualitys_.Length; i++ ) {
                // For quality 3, the first three pip images are active and the rest are hidden. A
                // quality at or above the array length shows all of them.
                qualitys_[i].gameObject.SetActive( i < freeArmor.extra.quality );
            }
        }
        else {
            // Other items show their number, so a number of 5 is shown as X5.
            count_.text = "X" + item_.number.ToString();
        }
        nameText_.text = item.name;
    }

    void Update() {
        if ( boardParent != null && item_ != null ) {
            if ( boardParent.selectItem_ == item_ ) {
                if ( needFX != null ) {
                    needFX.SetActive( true );
                }
            }
            else if ( needFX != null ) {
                needFX.SetActive( false );
            }
        }
    }
    #endregion

    #region private methods
    protected void click() {
        CMM.current.playSoundEffect( "Audio/hitButton" );
        StartCoroutine( OnItemClick() );
    }
    protected IEnumerator OnItemClick() {
        // A click before loadData has run does nothing. loadData sets item_ and boardParent
        // together.
        if ( item_ == null )
            yield break;
        boardParent.showIntroduce( item_ );
        yield return new WaitForEndOfFrame();
    }
    #endregion

    #region Inspector fields
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image soulStoneAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected GameObject needFX;
    [SerializeField]
    protected GameObject qualityObj_;
    [SerializeField]
    protected Image[] qualitys_;
    #endregion

    #region Variables
    protected Item item_;
    public BallerFreeArmorExpBoard boardParent;
    #endregion
}
