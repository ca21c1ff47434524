/*
 * Reuses FriendChallengeMatchBoard unchanged, as a separate type opened after accepting a
 * challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendBeChallengeMatchBoard : FriendChallengeMatchBoard
{
}
