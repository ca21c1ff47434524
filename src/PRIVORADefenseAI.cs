/*
 * Base for defending behaviours: it raises the inherited level by one and, in ready, also requires
 * the baller's team to be the current defending team.
 */
using UnityEngine;

public abstract class PRIVORADefenseAI : PRIVORASingleMatchNoramlAI {
    public PRIVORADefenseAI() {
        this.level += 1;
        this.colorButton = 0;
    }

    protected override bool think(PRIVORABaller currentBaller) {
        if (base.think(currentBaller)) {
            return true;
        }
        return false;
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        return base.ready(currentBaller) && PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team;
    }
}
