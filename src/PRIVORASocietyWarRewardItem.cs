/*
 * Shows one society war reward tier. A tier starting at rank 1 to 3 gets a medal image and the
 * champion background. Other tiers get a text label with their rank range. Each reward group item
 * adds one award item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASocietyWarRewardItem : MonoBehaviour
{
    [SerializeField] private Image[] img_;
    [SerializeField] private Text rankText_;
    [SerializeField] private GameObject bg_;
    [SerializeField] private GameObject championBg_;
    
    [SerializeField] protected RectTransform contert_;
    public void OnLoad(PRIVORASocietyWarReward societyWarReward)
    {
        UIExtend.CCRemoveAllChildren(contert_);

        // rankMin 1 to 3 maps to img_[0] through img_[2]; images are only switched on here.
        if (societyWarReward.rankMin < 4)
        {
            img_[societyWarReward.rankMin - 1].gameObject.SetActive(true);
        }

        rankText_.gameObject.SetActive(societyWarReward.rankMin >= 4);
        bg_.gameObject.SetActive(societyWarReward.rankMin >= 4);
        championBg_.gameObject.SetActive(societyWarReward.rankMin < 4);
        
        for(int i=0;i<societyWarReward.reward.groupItems.Length;++i)
        {
            CMM.current.ui.show<PRIVORASocietyWarAwardItem> ("Prefabs/UI/Hotspot/SocietyWar/", contert_).loadData(societyWarReward.reward.groupItems[i],true,false);
            
            // The label is written on each pass, so it is not set when there are no group items. A
            // rankMax of 100000 or more gives the open-ended "from rank N" text; for example, 4–10
            // gives the range text and 5–5 gives the single rank.
            if (societyWarReward.rankMax >= 100000)
            {
                rankText_.text = string.Format(l.localize("第{0}名以后"), societyWarReward.rankMin);
            }
            else if (societyWarReward.rankMin == societyWarReward.rankMax)
            {
                rankText_.text = string.Format(l.localize("第{0}名"), societyWarReward.rankMin);
            }
            else
            {
                rankText_.text = string.Format(l.localize("第{0}-{1}名"), societyWarReward.rankMin, societyWarReward.rankMax);
            }
        }
    }
}
