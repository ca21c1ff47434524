/*
 * Renders one step of a lineup strategy page: the icon and text for the given step index. The text
 * is shifted according to how many steps the strategy has.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpStrategyItem : PRIVORAMaskBehaviour{

    [SerializeField] protected Image Icon_;
    [SerializeField] protected Text step_;

    public void LoadData(PRIVORALineupStrategy lineupStrategy, int index)
    {
        Icon_.sprite = CMM.current.ui.createSprite<PRIVORALineupStrategy>(lineupStrategy.icon(index));
        step_.text = lineupStrategy.step(index);
        // The offsets add to the position the text already has. Step counts other than 3 or 2
        // leave the prefab position unchanged.
        if (lineupStrategy.totalStep == 3)
        {
            step_.transform.localPosition = step_.transform.localPosition + new Vector3(-148, 45, 0);
        }
        else if (lineupStrategy.totalStep == 2)
        {
            step_.transform.localPosition = step_.transform.localPosition + new Vector3(-133, 15, 0);
        }
        
    }
}
