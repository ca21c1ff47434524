/*
 * Exposes one GameObject reference, assigned in the inspector, as a public field.
 */
using UnityEngine;

public class PRIVORAReferenceObject : MonoBehaviour
{
    [SerializeField]
    public GameObject referenceObject;
}
