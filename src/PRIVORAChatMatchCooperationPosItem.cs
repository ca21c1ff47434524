/*
 * A position tile that toggles its PRIVORACardPostionList entry in the parent
 * PRIVORAChatMatchCooperationPostion selection, following the same add/remove rule as the card
 * tiles, with its label taken from getCardPosChName.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperationPosItem : MonoBehaviour
{
    [SerializeField] protected Button itemBtn;
    [SerializeField] protected GameObject selectObj;
    [SerializeField] protected Text nameTxt;

    PRIVORAChatMatchCooperationPostion privoRaChatMatchCooperationPostion;
    PRIVORACardPostionList privoRaCardPostionList;
    private bool isSelet = false;

    void Start()
    {
        itemBtn.onClick.AddListener(itemClick);
    }

    public void loadData(PRIVORACardPostionList privoRaCardPostion, PRIVORAChatMatchCooperationPostion chatMatchCooperationPostion)
    {
        privoRaChatMatchCooperationPostion = chatMatchCooperationPostion;
        privoRaCardPostionList = privoRaCardPostion;
        nameTxt.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCardPostionList.footballerPostion);
    }

    public void setSelectAvtive(bool isAvticve)
    {
        // Writes the flag as well as the highlight, so the parent's reset clears both together.
        isSelet = isAvticve;
        selectObj.SetActive(isAvticve);
    }

    private void itemClick()
    {
        // Deselecting is always allowed; the parent's limit only blocks adding a new position.
        if (!isSelet && privoRaChatMatchCooperationPostion.isItemLenght())
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("最多只能选择三个位置"), 1.5f);
        }
        else
        {
            if (isSelet)
            {
                privoRaChatMatchCooperationPostion.removeItem(privoRaCardPostionList);
                isSelet = false;
            }
            else
            {
                privoRaChatMatchCooperationPostion.addItem(privoRaCardPostionList);
                isSelet = true;
            }
            setSelectAvtive(isSelet);
        }
    }
}
