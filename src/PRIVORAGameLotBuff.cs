/*
 * Holds serialized references to a buff object, its text and an image, and hides the buff object
 * when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGameLotBuff : MonoBehaviour
{
    [SerializeField]
    protected GameObject buffObj;
    [SerializeField]
    protected Text buffText;
    [SerializeField]
    protected Image Lot;

    void Start ()
    {
        buffObj.SetActive(false);
	}
}
