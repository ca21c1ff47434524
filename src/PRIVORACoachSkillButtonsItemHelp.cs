/*
 * Shows the linked coach skill's description while the pointer is held down on this object and
 * hides it on release; it does nothing if no item is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORACoachSkillButtonsItemHelp : MonoBehaviour, IPointerDownHandler,  IPointerUpHandler
{
	public PRIVORACoachSkillButtonsItem coachSkillButtonsItem_;

	public void OnPointerDown(PointerEventData eventData)
	{	
		if(coachSkillButtonsItem_ != null)
		{
			coachSkillButtonsItem_.showSkillMemo();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(coachSkillButtonsItem_ != null)
		{
			coachSkillButtonsItem_.closeSkillMemo();
		}
	}
}
