/*
 * Table entity with no columns beyond those its base class holds.
 */
using UnityEngine;

public class ClubAvatar : CCTableEnity
{
}
