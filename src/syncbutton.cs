/*
 * A Unity component whose Start method does nothing.
 */
using UnityEngine;

public class syncbutton : MonoBehaviour
{
    void Start()
    {
    }
}
