using UnityEngine.EventSystems;

/// <summary>
/// The launcher's touch restriction. disable() lifts it by handing input back to the UI event
/// system; CMConfirmBoard calls it as it closes, so input is never left blocked.
/// </summary>
public class CMTouchAstrict
{
    public void disable()
    {
        if (EventSystem.current != null)
        {
            EventSystem.current.enabled = true;
        }
    }
}
