/*
 * Abstract base for defending AIs: it raises the level, resets colorButton, and is ready only
 * while the baller's team is the currently defending team.
 */
using UnityEngine;

public abstract class DefenseAI : SingleMatchNoramlAI {

	#region implemented abstract members of SingleAI
	public DefenseAI () {
		level++;
		colorButton = 0;
	}

	protected override bool think (Baller currentBaller)
    {
        if (base.think(currentBaller))
        {
            return true;
        }
        return false;
    }
    #endregion


    protected override bool ready(Baller currentBaller)
    {
        return (base.ready(currentBaller) && CoreGameManager.current.currentDefensingTeam == currentBaller.team);
    }
}
