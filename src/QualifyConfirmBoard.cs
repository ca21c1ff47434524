/*
 * Shows a reward popup: a sound plays on start, and load reveals the diamond and money rows only
 * for positive amounts, writing each amount as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualifyConfirmBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text Daimondnum;
    [SerializeField]
    protected Text Moneynum;
    [SerializeField]
    protected GameObject Daimon;
    [SerializeField]
    protected GameObject Money;

    void Start()
    {
        CMM.current.playSoundEffect("Audio/commonAward");
    }
    public void load(int daimondnum, int moneynum)
    {
        // Zero or negative amounts leave that row as the prefab set it.
        if (daimondnum > 0)
        {
            Daimon.gameObject.SetActive(true);
            this.Daimondnum.text=daimondnum.ToString();
        }
        if (moneynum > 0)
        {
            Money.gameObject.SetActive(true);
            this.Moneynum.text = moneynum.ToString();
        }
    }
}
