/*
 * Holds a public mask reference and three protected GameObjects set in the inspector; there are no
 * methods, so other code must drive them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuideBuyCard : MonoBehaviour
{
    [SerializeField]
    public HollowOutMask hollowOutMask;

    [SerializeField] protected GameObject guideSelectFx;
    [SerializeField]
    protected GameObject guideFx;
    [SerializeField]
    protected GameObject zhiyin;
}
