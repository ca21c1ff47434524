/*
 * Shows one selectable badge on a board. loadData stores the logo and its board, sets the avatar
 * sprite from the logo's resource type and id, and reveals the hidden child. A click plays a sound
 * and then, in a coroutine, writes the logo's id into the board's selected field. Every frame,
 * Update compares that field with the logo's id and shows soulStoneAvatar_ only on the matching
 * item, so the selection lives on the board and each item only reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;

public class PRIVORAGuideBadgeItem : MonoBehaviour
{
    [SerializeField]
    private GameObject child;

    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Image soulStoneAvatar_;
    [SerializeField] protected Button ItemButton_;

    [SerializeField] protected PRIVORAClubTeamLogo item_;
    public PRIVORAGuideClubBadgeBoard boardParent;

    void Awake()
    {
        // The body below runs only when WrappersManagerImpl has no replacement registered under
        // this number; every method here opens with the same check.
        if (WrappersManagerImpl.IsPatched(7167))
        {
            WrappersManagerImpl.GetPatch(7167).__Gen_Wrap_2(this);
            return;
        }
        ItemButton_.onClick.AddListener(click);
        // The child stays hidden until loadData supplies something to show.
        this.child.SetActive(false);
    }

    public void loadData(PRIVORAClubTeamLogo item, PRIVORAGuideClubBadgeBoard parent_)
    {
        if (WrappersManagerImpl.IsPatched(7176))
        {
            WrappersManagerImpl.GetPatch(7176).__Gen_Wrap_28(this, item, parent_);
            return;
        }
        item_ = item;
        this.boardParent = parent_;
        // resType and resId are cast to the sprite loader's types, so they must fit PRIVORAClassType
        // and int.
        this.itemAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)item.resType, (int)item.resId);
        this.child.SetActive(true);
    }

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7177))
        {
            WrappersManagerImpl.GetPatch(7177).__Gen_Wrap_2(this);
            return;
        }
        // An item with no board or no data yet leaves the image as it is.
        if (boardParent != null && item_ != null)
        {
            if (boardParent.selected == item_.id)
            {
                if (soulStoneAvatar_ != null)
                {
                    soulStoneAvatar_.enabled = true;
                }
            }
            else if (soulStoneAvatar_ != null)
            {
                soulStoneAvatar_.enabled = false;
            }
        }
    }

    protected void click()
    {
        if (WrappersManagerImpl.IsPatched(7168))
        {
            WrappersManagerImpl.GetPatch(7168).__Gen_Wrap_2(this);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        this.StartCoroutine(OnItemClick());
    }

    protected System.Collections.IEnumerator OnItemClick()
    {
        if (WrappersManagerImpl.IsPatched(7169))
        {
            return WrappersManagerImpl.GetPatch(7169).__Gen_Wrap_11(this);
        }
        return OnItemClickRoutine();
    }

    private System.Collections.IEnumerator OnItemClickRoutine()
    {
        if (this.boardParent != null)
        {
            // Only the board's field changes here; on the next frame each item's Update reads it,
            // hiding the image on the previously selected item and showing it on this one.
            this.boardParent.selected = item_.id;
        }
        yield return new WaitForEndOfFrame();
    }
}
