/*
 * Fills one rotating opponent label with a fixed club prefix followed by the given number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PataChallengeCellClubInfo : MonoBehaviour
{

    [SerializeField] protected Transform clubBorderTrans;
    [SerializeField] protected GameObject clubBorder;
    [SerializeField] protected Text nameTxt;

    public void loadData(int index)
    {
        nameTxt.text = "俱乐部 " + index.ToString();
    }
}
