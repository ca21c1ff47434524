/*
 * A selectable entry in a guide list. loadData stores a ClubTeamLogo and a GuideStep2_4 parent,
 * and sets the avatar sprite. A click writes the entry's id into the parent's selected field.
 * Update shows the highlight image only while that field matches this entry's id.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 键位说明引导上的内容
/// </summary>
public class GuideStepBadgeItem : CCMaskBehaviour
{

    [SerializeField]
    protected Image itemAvatar_;
        
    [SerializeField]
    protected Image soulStoneAvatar_;

    [SerializeField]
    protected Button ItemButton_;

    [SerializeField]
    protected ClubTeamLogo item_;

    public GuideStep2_4 boardParent;


    void Awake()
    {
        ItemButton_.onClick.AddListener(click);
    }

    public void loadData(ClubTeamLogo item, GuideStep2_4 parent_)
    {
        item_ = item;
        boardParent = parent_;

        itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)item.resType, item.resId);
    }
        
    void Update()
    {
        // Nothing happens until loadData has set both fields.
        if (boardParent != null && item_ != null)
        {
            if (boardParent.selected == item_.id)
            {
                if(soulStoneAvatar_ != null)
                    soulStoneAvatar_.enabled = true;
                else
                    soulStoneAvatar_.enabled = false;
            }
            else
            {
                soulStoneAvatar_.enabled = false;
            }

        }
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(OnItemClick());
    }

    /// <summary>
    /// 选中条目
    /// </summary>
    protected IEnumerator OnItemClick()
    {
        if (boardParent != null)
        {
            // Only the parent's value changes here. Every entry's Update compares against it, so
            // picking one entry hides the other entries' highlights on their next frame.
            boardParent.selected = item_.id;
        }

        yield return new WaitForEndOfFrame();
    }

}
