/*
 * Shows one armor item in the upgrade panel: loadData builds the armor entity for the given id and
 * fills the quality frame, icon, name and memo text from it; when the factory returns null, the
 * cell keeps whatever it showed before.
 */
using UnityEngine;
using UnityEngine.UI;


// DFC物品升级格子
public class PRIVORAItemsLevelUpCell : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text name_; 
    [SerializeField]
    protected Text attribute_;

    public void loadData(int itemId)
    {
        PRIVORACoreGameArmor coreGameArmor = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(itemId);
        if (coreGameArmor != null)
        {
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, coreGameArmor.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACoreGameArmor, coreGameArmor.resId);
            name_.text = coreGameArmor.name;
            attribute_.text = coreGameArmor.memo;
        }
    }
}
