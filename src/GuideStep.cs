using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Base for tutorial panels that react to a click on the hand-pointer button. Subclasses set
/// guideId before calling base.Awake.
/// </summary>
public class GuideStep : GuideStepEvents
{
    /// <summary>
    /// Guide id of the league race table step: while it is needed, the league entry opens the race
    /// table instead of the sign-up notice (as LeagueMatchPage does with 5144).
    /// </summary>
    public const int LeagueRaceTable = 5144;

    [UnityEngine.SerializeField]
    protected Button handPosButton_;

    protected int guideId=-1;

    protected virtual void Awake()
    {
        // handPosButton_ must be assigned in the prefab, or Awake throws and no click is wired.
        handPosButton_.onClick.AddListener(click);
    }

    protected void click()
    {
        // The click runs as a coroutine so subclasses can wait across frames.
        StartCoroutine(OnHandPosClick());
    }

    protected virtual IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
