/*
 * Shows one candidate item in the swap list, with quality and item sprites set in loadData.
 * Tapping it asks the owning panel to select its item; the panel then calls SetBgImg on every cell
 * to move the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAItemsChangeCell : MonoBehaviour {

    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image selectAvatar_;

    [SerializeField]
    protected Button itemButton_;

    private PRIVORACoreGameArmor armor_;

    private PRIVORAItemsChange privoRaItemsChange;

    void Start () {
        itemButton_.onClick.AddListener(itemClick);
	}

    public void loadData(PRIVORACoreGameArmor armor, PRIVORAItemsChange board)
    {
        armor_ = armor;
        privoRaItemsChange = board;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, armor.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACoreGameArmor, armor.resId);
    }

    public void SetBgImg(int armorId)
    {
        // Only a cell whose item id matches shows the highlight, and that cell pushes its item's
        // details to the panel.
        selectAvatar_.gameObject.SetActive(armor_.id == armorId);
        if(armor_.id == armorId)
        {
            privoRaItemsChange.setItemData(armor_);
        }
        
    }

    void itemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        privoRaItemsChange.loadItemInfo(armor_);
    }
}
