/*
 * Club avatar row type with no columns of its own.
 */
using UnityEngine;

public class PRIVORAClubAvatar : PRIVORATableEnity {
}
