/*
 * When enabled, plays a particle effect found through PRIVORAGetAnyComponent and, when scaling,
 * collapses the button to zero and runs a CCScaleTo action on it. Half a second later the
 * particles stop, and the effect object is destroyed if releaseFX is set, otherwise it is
 * deactivated for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class PRIVORAButtonAppearFX : PRIVORAButtonClickBehaviour
{
    public bool releaseFX = false;
    protected virtual void OnEnable()
    {
        runFX(true);
    }
    protected void runFX(bool scale)
    {
        StartCoroutine(startFX(scale));
    }
    IEnumerator startFX(bool scale)
    {
        DFCFX fx = UIDFCExtend.PRIVORAGetAnyComponent<DFCFX>(this);

        if (!fx)
            yield break;

        if (scale)
            transform.localScale = Vector3.zero;

        // With releaseFX set, the effect object is not activated here, so it must already be
        // active for the particles to play.
        if (!releaseFX && !fx.gameObject.activeSelf)
            fx.gameObject.SetActive(true);
        fx.gameObject.GetComponent<ParticleSystem>().Play();

        yield return new WaitForEndOfFrame();

        if (scale)
            transform.runAction(new CCScaleTo(1f, 0.05f));

        yield return new WaitForSeconds(0.5f);

        fx.gameObject.GetComponent<ParticleSystem>().Stop();
        if (releaseFX)
            Destroy(fx.gameObject);
        else
            fx.gameObject.SetActive(false);

    }
}
