using UnityEngine;

/// <summary>
/// On a player's body: the model parts (kit, shields...) that the buff flash tints.
/// </summary>
public class CharacterPART : MonoBehaviour
{
    public GameObject[] modeL;
}
