/*
 * Holds one GameObject reference assigned in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class ReferenceObject : MonoBehaviour
{
    [SerializeField]
    public GameObject referenceObject;
}
