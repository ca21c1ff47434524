using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// One egg reward in the board's list; tapping it shows the common tip for that item.
/// </summary>
public class PRIVORAColoredEggCell : MonoBehaviour
{
    [SerializeField]
    protected Button openBtn;
    [SerializeField]
    protected Image itemActive;

    [SerializeField]
    protected Text nameTxt;

    private PRIVORAItemGroupItem privoRaItemGroupItem_;
    private PRIVORAColoredEggBoard privoRaColoredEggBoard_;

    private void Start()
    {
        openBtn.onClick.AddListener(openClick);
    }

    public void loadData(PRIVORAItemGroupItem privoRaItemGroupItem, PRIVORAColoredEggBoard board)
    {
        privoRaColoredEggBoard_ = board;
        privoRaItemGroupItem_ = privoRaItemGroupItem;
        PRIVORAItem PRIVORAItem_ = PRIVORAEntityFactory.create(privoRaItemGroupItem.type, privoRaItemGroupItem.id) as PRIVORAItem;
        // When the factory gives no PRIVORAItem for the type and id, the cell keeps its prefab icon
        // and name, but tapping still opens the tip by type and id.
        if (PRIVORAItem_ != null)
        {
            itemActive.sprite = CMM.current.ui.createSprite(PRIVORAItem_.type, PRIVORAItem_.resId);
            nameTxt.text = PRIVORAItem_.name;
        }
    }


    private void openClick()
    {
        // 打开相应tip面板
        CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(privoRaItemGroupItem_.type, privoRaItemGroupItem_.id);
    }

}
