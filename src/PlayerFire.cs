/*
 * Holds inspector-tunable settings: fire strength, default 500, and next color, default red.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{

    public float fireStrength = 500f;
    public Color nextColor = Color.red;
}
