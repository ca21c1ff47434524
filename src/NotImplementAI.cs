/*
 * An AI that ready and think always reject. Its ratio is a random value in [0, 1), and execute
 * throws NotSupportedException after the pre-execute hook.
 */
using System;
using System.Collections;

public class NotImplementAI : SingleAI {

    public NotImplementAI() {
        this.ratio = (float)new global::System.Random().NextDouble();
    }

    protected override bool ready(Baller currentBaller) {
        return false;
    }

    protected override bool think(Baller currentBaller) {
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller) {
        this.onBeforeRealExecute(currentBaller, null);
        throw new NotSupportedException();
    }
}
