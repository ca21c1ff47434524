/*
 * A singleton hub of parameterless events for match results (career, warm-up, training, arena) and
 * for showing or hiding the calendar red dot. Listeners subscribe to an evt* event and senders
 * raise it by calling the matching do* method, so the two sides never reference each other.
 */
using UnityEngine;

public class PRIVORADelegate : PRIVORASingleton<PRIVORADelegate> {

	public delegate void carrerMatchResult();
	public event carrerMatchResult evtCarrerMatchResult;
	/// <summary>
	/// The null check skips raising when nobody has subscribed, which would otherwise throw.
	/// Handlers run synchronously in subscription order, and an exception in one stops the rest.
	/// </summary>
	public void doCarrerMatchResult(){
		if (evtCarrerMatchResult != null) {
			evtCarrerMatchResult ();
		}
	}

	public delegate void warmUpMatchResult();
	public event warmUpMatchResult evtWarmUpMatchResult;
	public void doWarmUpMatchResult(){
		if (evtWarmUpMatchResult != null) {
			evtWarmUpMatchResult ();
		}
	}

	public delegate void trainingMatchResult();
	public event trainingMatchResult evtTrainingMatchResult;
	public void doTrainingMatchResult(){
		if (evtTrainingMatchResult != null) {
			evtTrainingMatchResult ();
		}
	}
	public delegate void arenaMatchResult();
	public event arenaMatchResult evtArenaMatchResult;
	public void doArenaMatchResult(){
		if(evtArenaMatchResult != null){
			evtArenaMatchResult();
		}
	}

	#region  红点系统
	public delegate void calendarRedShow();
	public event calendarRedShow evtCalendarRedShow;
	public void doCalendarRedShow(){
		if(evtCalendarRedShow!=null){
			evtCalendarRedShow();
		}
	}
	public delegate void calendarRedHide();
	public event calendarRedHide evtCalendarRedHide;
	public void doCalendarRedHide(){
		if(evtCalendarRedHide!=null){
			evtCalendarRedHide();
		}
	}
	#endregion
}
