/*
 * Pairs a UI toggle with the ability value it stands for, both set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAQualityTabUpGrage : MonoBehaviour
{
    public Toggle toggle;
    public DFCFIFAAbilityEnum dFCFIFAAbilityEnum;
}
