/*
 * Shows a popup with the secretary's cloth and fashion cloth, each in its own LineUpSecretaryItem
 * slot. LineUpSecretaryTip.loadData calls Show on each slot to choose between its item view and
 * its empty view. For a positive id, it then looks up the entry by id in the source list and
 * passes it to the slot's loadData, with a flag that selects the badge sprite type.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LineUpSecretaryItem : CCMaskBehaviour
{
    
    #region inspector

    [SerializeField]
    protected GameObject item_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Text content;
    [SerializeField]
    protected GameObject none_;
    #endregion

    #region API

    public void loadData(AssistantJersey assistantJersey, bool isFashion)
    {
        title.text = assistantJersey.name;
        content.text = assistantJersey.memo;
        // The quality frame comes from the ItemColor sprites keyed by qualityId; the badge uses
        // the fashion or the plain sprite set depending on isFashion.
        this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, assistantJersey.qualityId);
        if (isFashion)
        {
            this.itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJersey.badgeId);
        }
        else
        {
            this.itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
        }
            
    }

    public void Show(int secretaryClothId)
    {
        // Ids of zero or below mean no cloth, which shows none_ instead of item_.
        this.item_.SetActive(secretaryClothId > 0);
        this.none_.SetActive(secretaryClothId <= 0);
    }

    #endregion
}

public class LineUpSecretaryTip : CCMaskBehaviour
{
    #region inspector

    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected LineUpSecretaryItem secretaryClothItem_;
    [SerializeField]
    protected LineUpSecretaryItem secretaryFashionItem_;

    private void Start()
    {
        this.closeButton_.onClick.AddListener(closeButton_click);
    }
    #endregion

    #region API
    public void loadData(int secretaryClothId, int secretaryFashionClothId)
    {
        secretaryClothItem_.Show(secretaryClothId);
        if (secretaryClothId > 0)
        {
            AssistantJersey assistantJersey = CCEntityFactory.createBySource<AssistantJersey>().FirstOrDefault(a => a.id == secretaryClothId);
            this.secretaryClothItem_.loadData(assistantJersey, false);
        }
        secretaryFashionItem_.Show(secretaryFashionClothId);
        if (secretaryFashionClothId > 0)
        {
            // The fashion entry is passed where an AssistantJersey is expected, so it goes through
            // the same display code with isFashion set.
            AssistantJerseyFashion assistantJersey = CCEntityFactory.createBySource<AssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryFashionClothId);
            this.secretaryFashionItem_.loadData(assistantJersey, true);
        }
    }

    #endregion

    #region events

    private void closeButton_click()
    {
        UIExtend.CCClose(this.transform, true);
    }

    #endregion
}
