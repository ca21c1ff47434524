/*
 * One selectable card tile in the cooperation request list. loadData fills its name, its quality
 * frame (picked by the card's FIFA ability value) and its portrait, then clears the highlight. A
 * click toggles the card in the owning PRIVORAChatMatchCooperationSell selection and refuses a new
 * selection once the owner reports its limit reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperationCardItem : MonoBehaviour
{
    [SerializeField] protected Button itemBtn;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected GameObject selectObj;

    private PRIVORAChatMatchCooperationSell privoRaChatMatchCooperationSell_;
    private PRIVORACard privoRaCard_;
    /// <summary>
    /// Local selection flag that decides whether a click adds or removes the card.
    /// </summary>
    private bool isSelet = false;

    void Start()
    {
        itemBtn.onClick.AddListener(itemClick);
    }

    public void loadData(PRIVORACard privoRaCard, PRIVORAChatMatchCooperationSell privoRaChatMatchCooperationSell)
    {
        privoRaChatMatchCooperationSell_ = privoRaChatMatchCooperationSell;
        privoRaCard_ = privoRaCard;
        nameText_.text = privoRaCard.name;
        int FIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, FIFAAbility);
        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, privoRaCard.resId);
        setSelectAvtive(false);
    }

    public void setSelectAvtive(bool isAvticve)
    {
        selectObj.SetActive(isAvticve);
    }

    private void itemClick()
    {
        // Deselecting is always allowed; the limit only blocks adding another card.
        if (!isSelet && privoRaChatMatchCooperationSell_.isItemLenght())
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("最多只能选择三个球员"), 1.5f);
        }
        else
        {
            if (isSelet)
            {
                privoRaChatMatchCooperationSell_.removeItem(privoRaCard_);
                isSelet = false;
            }
            else
            {
                privoRaChatMatchCooperationSell_.addItem(privoRaCard_);
                isSelet = true;
            }
            setSelectAvtive(isSelet);
        }
    }

}
