/*
 * One selectable badge cell. loadData stores the logo, sets its sprite and highlights the cell if
 * it is the club's current badge. A click plays a sound and hands the logo id to the callback
 * supplied by the parent dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 编辑器挂载               
/// 父级：              ImgContainer （原始图层大小：1000）
/// 预制件：            ClubInfoImgItem
/// </summary>
public class PRIVORAClubInfoImgItem : PRIVORAMaskBehaviour {
	[SerializeField]	
	protected Image itemAvatar_;
    [SerializeField]	
	protected Image soulStoneAvatar_;
    [SerializeField]
    protected Button chooseImgButton_;

    /// <summary>
    /// Set by loadData; SetBgImg and click both read it, so they depend on loadData having run.
    /// </summary>
    PRIVORAClubTeamLogo clubTeamLogo_;
    public Transform boardParent;

    private Action<int> callback_;

    void Awake()
    {        
        chooseImgButton_.onClick.AddListener(click);
    }
    
    public void loadData(PRIVORAClubTeamLogo clubTeamLogo, Action<int> callback)
    {
        clubTeamLogo_ = clubTeamLogo;
        itemAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubTeamLogo.resType, clubTeamLogo.resId);
        if (clubTeamLogo.resType == 203)
        {
            // Sprites of resource type 203 are enlarged 1.8 times in width and height.
            itemAvatar_.transform.localScale = new Vector3(1.8f,1.8f,1f); 
        }
        SetBgImg(DFCGM.current.PRIVORAPlayerClub.badgeId);
        callback_ = callback;
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if(null != callback_)
        {
            callback_.Invoke(clubTeamLogo_.id);
        }
    }

    public void SetBgImg(int clubId)
    {
        // The highlight is shown only when this cell's logo id equals the given id.
        soulStoneAvatar_.gameObject.SetActive(clubTeamLogo_.id == clubId);
    }


}
