/*
 * Test pass AI that passes after 1.5 s of holding, to a sibling baller.
 */
using UnityEngine;

public class TestPassAI : PassAI
{
    public TestPassAI()
    {
        thinkingInterval = 1.5f;
    }


    protected override bool think(Baller baller)
    {
        if (baller.holdingTime < thinkingInterval)
        {
            return false;
        }
        return true;
    }

    protected override Baller findPassedBaller(Baller baller)
    {
        // Takes the first sibling baller under the parent that isn't the passer.
        Baller[] bal = transform.parent.GetComponentsInChildren<Baller>();
        if (bal[0] != baller)
        {
            return bal[0];
        }
        else
        {
            return bal[1];
        }
    }
}
