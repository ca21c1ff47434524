/*
 * Empty marker component; it only tags its GameObject.
 */
using UnityEngine;

public class DonotDisableMe : MonoBehaviour
{

}
