/*
 * Empty Unity MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class PRIVORANewCardSkill : MonoBehaviour {
}
