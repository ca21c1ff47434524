/*
 * Fills a composition slot from an Item: the avatar comes from type and resource id, the frame and
 * debris sprites from quality, the debris marker shows only for armor debris, and the name is set
 * when a label exists. A click passes ct_ to the nearest FreeArmorOutputBoard parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeArmorComDisplayItem : ArmorComDisplayItem {

    public override void loadData( Item item ) {
        avatar_.sprite = CMM.current.ui.createSprite( item.type, item.resId );
        color_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, item.qualityId );
        debris_.sprite = CMM.current.ui.createSprite( ClassType.DebrisColor, item.qualityId );
        debris_.gameObject.SetActive( item.type == ClassType.FreeArmorDebris );
        if ( nameText_ != null ) {
            nameText_.text = item.name;
        }
    }

    override protected void click() {
        CMM.current.playSoundEffect( "Audio/hitButton" );
        this.transform.CCFindInParents<FreeArmorOutputBoard>().setComQueue( ct_ );
    }
}
