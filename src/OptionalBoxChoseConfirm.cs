/*
 * Shows a selectable list of box contents and sends the chosen entry's position to the server.
 * loadData builds one OptionalBoxChoseItem per group entry and highlights the first. Each child's
 * click calls loadDate, which moves the highlight and stores the child's position in index_. The
 * use button runs IEUseClick, which sends index_ and boxId. On success it opens a confirmation
 * board and destroys this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionalBoxChoseConfirm : CCMaskBehaviour
{
    [SerializeField] protected RectTransform contentTrans_;
    [SerializeField] protected Text attributeText_;
    [SerializeField] protected Text countText_;
    [SerializeField] protected Button btnUse_;
    [SerializeField] protected Button btnClose_;
    private OptionalBoxChoseItem optionalBoxChoseItem;
    private ItemGroupItem[] groupItems_;
    private int boxId;
    int index_;
    void Start()
    {
        btnUse_.onClick.AddListener(useButton_Click);
        btnClose_.onClick.AddListener(closeClick);
    }

    void useButton_Click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEUseClick());
    }

    public void loadData(ItemGroupItem[] groupItems, int index)
    {
        // The index argument is stored as the box id sent to the server, not as a selection
        // position.
        boxId = index;
        contentTrans_.CCRemoveAllChildren();

        for (int i = 0; i < groupItems.Length; i++)
        {
            ItemGroupItem itemGroup = groupItems[i];
            OptionalBoxChoseItem obchoseItem = CMM.current.ui.show<OptionalBoxChoseItem>(contentTrans_);
            obchoseItem.loadData(itemGroup, i);
            if (i == 0)
            {
                this.optionalBoxChoseItem = obchoseItem;
                this.optionalBoxChoseItem.rush(true);
                index_ = i;
            }

        }
        this.optionalBoxChoseItem.rush(true);
    }

    
    public void loadDate(OptionalBoxChoseItem item , int index)
    {
        optionalBoxChoseItem.rush(false);
        optionalBoxChoseItem = item;
        optionalBoxChoseItem.rush(true);
        index_ = index;
    }

    void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.CCClose(true);
    }

    IEnumerator IEUseClick()
    {
        // 发送协议
        var wrapper = new SelectItemWrapper();
        wrapper.index = index_;
        wrapper.boxId = boxId;
        yield return StartCoroutine(wrapper.sync());

        // On a server error nothing is synced and the panel stays open, so the player can try
        // again or close it.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        // 同步到内存
        wrapper.syncToMemory();
        var board = CMM.current.ui.show<CommonConfirmBoard>();
        board.StartCoroutine(board.loadData(wrapper.itemGroup));
        DestroyImmediate(this.transform.gameObject);
    }
}
