/*
 * An empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORANewFrequencyColor: MonoBehaviour
{
}
