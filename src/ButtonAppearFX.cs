using System.Collections;
using UnityEngine;

/// <summary>
/// Abstract button behaviour that runs a short particle effect each time it is enabled. runFX
/// starts the startFX coroutine, which plays the ParticleSystem on the attached CCFX and runs a
/// CCScaleTo on the button from zero scale. After half a second it stops the particles and then
/// deactivates or destroys the effect object.
/// </summary>
public abstract class ButtonAppearFX : CCButtonClickBehaviour
{
	public bool releaseFX;

	protected virtual void OnEnable()
	{
		runFX(true);
	}

	protected void runFX(bool scale)
	{
		StartCoroutine(startFX(scale));
	}

	private IEnumerator startFX(bool scale)
	{
		CCFX fx = this.GetAnyComponent<CCFX>();
		if (!fx)
		{
			yield break;
		}
		if (scale)
		{
			base.transform.localScale = Vector3.zero;
		}
		if (!releaseFX && !fx.gameObject.activeSelf)
		{
			fx.gameObject.SetActive(true);
		}
		fx.gameObject.GetComponent<ParticleSystem>().Play();
		yield return new WaitForEndOfFrame();
		if (scale)
		{
			base.transform.runAction(new CCScaleTo(1f, 0.05f));
		}
		yield return new WaitForSeconds(0.5f);
		fx.gameObject.GetComponent<ParticleSystem>().Stop();
		if (releaseFX)
		{
			// With releaseFX set, the effect object is destroyed, so on a later enable
			// GetAnyComponent finds nothing and startFX exits at once.
			Object.Destroy(fx.gameObject);
		}
		else
		{
			fx.gameObject.SetActive(false);
		}
	}
}
