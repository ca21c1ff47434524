/*
 * Marks a slot object that holds one posed player model.
 */
using UnityEngine;

public class PRIVORAShareBaller : MonoBehaviour
{
}
