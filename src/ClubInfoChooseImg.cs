/*
 * Fills the badge picker from the given badge ids and tracks the chosen one in selected, which
 * starts at the club's current badgeId. Tapping an item calls loadItemInfo, which stores that id
 * and tells every item to update its background. Confirm sends selected to the server. After an
 * error-free reply it closes the picker and reopens ClubInfoBoard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class ClubInfoChooseImg : CCMaskBehaviour
{
    [SerializeField] protected RectTransform contentCountry_;
    [SerializeField] protected RectTransform contentCard_;
    [SerializeField] protected RectTransform contentClub_;
    [SerializeField] protected RectTransform contentTrans_;
    [SerializeField] protected Button confirmButton_;
    [SerializeField] protected Button close_;

    public int selected;

    public void loadData(int[] badges)
    {
        close_.onClick.AddListener(click);
        confirmButton_.onClick.AddListener(confirmClick);

        selected = GM.current.playerClub.badgeId;

        var allClubTeamLogos = CCEntityFactory.createBySource<ClubTeamLogo>();

        UIExtend.CCRemoveAllChildren(contentTrans_);
        for (int i = 0, _count = badges.Length; i < _count; i++)
        {
            var tmpClubTeamLogo = allClubTeamLogos.FirstOrDefault(a => a.id == badges[i]);
            
            // Only logos that pass this id and resource-type filter get an item; the rest are
            // skipped.
            if(tmpClubTeamLogo.id > 157 || tmpClubTeamLogo.resType != 203) continue;

            var item = CMM.current.ui.show<ClubInfoImgItem>(contentTrans_);
            // The callback ignores its argument. Because tmpClubTeamLogo is declared inside the
            // loop, each lambda keeps its own logo's id.
            item.loadData(tmpClubTeamLogo, callback => loadItemInfo(tmpClubTeamLogo.id));
            item.boardParent = this.transform;
        }
    }

    public void loadItemInfo(int index)
    {
        selected = index;
        var itemList = contentTrans_.GetComponentsInChildren<ClubInfoImgItem>();
        foreach (var item in itemList)
        {
            item.SetBgImg(index);
        }
    }

    private void click()
    {
        UIExtend.CCClose(transform);
        CMM.current.ui.show<ClubInfoBoard>();
    }

    private void confirmClick()
    {
        StartCoroutine(OnImgItemClick());
    }

    protected IEnumerator OnImgItemClick()
    {
        UIExtend.CCFindInParents<ClubInfoChooseImg>(transform);

        var wrapper = new GetClubInfoImgWrapper();
        wrapper.badgeId = selected;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        // This reuses the close handler, so a successful save also returns to ClubInfoBoard.
        click();

        yield return new WaitForEndOfFrame();
    }
}
