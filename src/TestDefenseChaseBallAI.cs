/*
 * A defence chase-ball AI that always decides to act and records the player as its team's last
 * defender on every think.
 */
using UnityEngine;

public class TestDefenseChaseBallAI : DefenseChaseBallAI{
     protected override bool think(Baller currentBaller) {
         currentBaller.team.lastDefinder = currentBaller;
        return true;
     }
}
