/*
 * Holds an inspector-set GameObject array and has no behavior of its own.
 */
using UnityEngine;

public class DressingGirl : MonoBehaviour
{
    public GameObject[] girlRole_;
}
