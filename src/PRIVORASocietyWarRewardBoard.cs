/*
 * Sets the board title, clears the container and adds one reward item per tier in array order,
 * passing each item its tier to fill in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASocietyWarRewardBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected RectTransform contert_;
    [SerializeField] protected Text title_;

    public void Load(string title,PRIVORASocietyWarReward[] societyWarRewards)
    {
        title_.text = title;
        
        UIDFCExtend.PRIVORARemoveAllChildren(contert_);
        
        for(int i=0;i<societyWarRewards.Length;++i)
        {
            CMM.current.ui.show<PRIVORASocietyWarRewardItem> ("Prefabs/UI/Hotspot/SocietyWar/", contert_).OnLoad(societyWarRewards[i]);
        }
    }
}
