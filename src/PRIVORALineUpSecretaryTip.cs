/*
 * Popup that shows the secretary's clothing outfit and fashion outfit in two slots. loadData must
 * be called before Start runs, because Start reads the two stored ids once. For each slot, Start
 * sets its visibility and, for a positive id, creates the outfit entity and passes it on. A later
 * loadData call does not refresh the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpSecretaryTip : PRIVORAMaskBehaviour {

    [SerializeField] protected Button closeButton_;
    [SerializeField] protected PRIVORALineUpSecretaryItem secretaryClothItem_;
    [SerializeField] protected PRIVORALineUpSecretaryItem secretaryFashionItem_;
    /// <summary>
    /// -1 marks a slot with no outfit, so if loadData is never called both slots show their
    /// placeholder.
    /// </summary>
    private int secretaryClothId_ = -1;
    private int secretaryFashionClothId_ = -1;

    // Use this for initialization
    private void Start ()
    {
        closeButton_.onClick.AddListener(closeButton_click);

        // Show runs even when there is no id, so an empty slot still switches to its placeholder.
        // loadData is only reached for positive ids.
        secretaryClothItem_.Show(secretaryClothId_);
        if (secretaryClothId_ > 0)
        {
            PRIVORAAssistantJerseyFashion assistantJersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(secretaryClothId_);
            secretaryClothItem_.loadData(assistantJersey, false);
        }

        secretaryFashionItem_.Show(secretaryFashionClothId_);
        if (secretaryFashionClothId_ > 0)
        {
            PRIVORAAssistantJerseyFashion assistantJersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(secretaryFashionClothId_);
            secretaryFashionItem_.loadData(assistantJersey, true);
        }
    }

    /// <summary>
    /// 数据
    /// </summary>
    public void loadData(int secretaryClothId , int secretaryFashionClothId)
    {
        secretaryClothId_ = secretaryClothId;
        secretaryFashionClothId_ = secretaryFashionClothId;
    }

    public void closeButton_click()
    {
        UIExtend.CCClose(transform);
    }
}
