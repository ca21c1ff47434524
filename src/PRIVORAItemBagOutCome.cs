using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills an item details panel from one PRIVORAItem: name, count and icons, and its up to three drop
/// stages, each shown (and opened on a tap) by a PRIVORAItemOutCome cell.
/// </summary>
public class PRIVORAItemBagOutCome : PRIVORAMaskBehaviour
{
    [SerializeField] protected Text userHaveNumberText_;
    [SerializeField] protected Text itemNameText_;
    /// <summary>
    /// The cells of outcome slots 1 to 3, in that order.
    /// </summary>
    [SerializeField] protected PRIVORAItemOutCome[] outComes_;
    [SerializeField] protected Text OutCome_;
    [SerializeField] protected Text noOutCome_;
    [SerializeField] protected Text menoText_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text count_;
    public Transform boardParent;

    protected PRIVORAItem item_;

    public void loadData(PRIVORAItem item)
    {
        item_ = item;
        noOutCome_.gameObject.SetActive(false);
        OutCome_.gameObject.SetActive(false);
        PRIVORAOutCome[] outComes = { item_.outCome1, item_.outCome2, item_.outCome3 };
        for (int i = 0; i < outComes.Length; i++)
        {
            PRIVORAOutCome oc = outComes[i];
            bool isCareer = oc != null && oc.careerSmall != null
                && (oc.levelType == PRIVORAOutComeType.PRIVORACareerSmall || oc.levelType == PRIVORAOutComeType.HardCareerSmall);
            outComes_[i].gameObject.SetActive(isCareer);
            if (isCareer)
            {
                outComes_[i].loadData(oc);
            }
        }

        // A drop source that is only text shows its memo in place of stage cells. This is used
        // only when it is the single outcome.
        if (item_.outCome1 != null && item_.outCome1.levelType == PRIVORAOutComeType.Text && item_.outCome2 == null && item_.outCome3 == null)
        {
            OutCome_.gameObject.SetActive(true);
            OutCome_.text = item_.outCome1.memo;
        }
        if (item_.outCome1 == null && item_.outCome2 == null && item_.outCome3 == null)
        {
            noOutCome_.gameObject.SetActive(true);
            noOutCome_.text = DFCI.DFClocalize("暂无掉落");
        }
        userHaveNumberText_.text = DFCI.DFClocalize("拥有 ") + Mathf.Max(item.number, 0).ToString() + " 件";
        itemNameText_.text = item.name;
        menoText_.text = item.memo;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();

        PRIVORAClassType type = item.type;
        // As in ItemBagOutCome, soul stone 99999 shows no debris frame.
        debirsAvatar_.gameObject.SetActive((type == PRIVORAClassType.PRIVORAArmorDebris || type == PRIVORAClassType.PRIVORACardSoulStone)
            && !(type == PRIVORAClassType.PRIVORACardSoulStone && item.id == 99999));
    }
}
