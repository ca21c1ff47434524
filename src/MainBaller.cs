/*
 * A component with an empty Start method, so it adds no behaviour.
 */
using UnityEngine;


public class MainBaller : MonoBehaviour
{
    void Start()
    {
    }
}
