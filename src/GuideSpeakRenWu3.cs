/*
 * Forwards task data to the serialized TaskMainItem, activating it first; with no item assigned,
 * loadData does nothing.
 */
using UnityEngine;

public class GuideSpeakRenWu3 : GuideStepEvents 
{
	[UnityEngine.SerializeField]
	protected TaskMainItem taskMainItem_;

	public void loadData(AsyncTaskMain asyncTaskMain)
	{
		if(taskMainItem_!=null)
		{
			taskMainItem_.gameObject.SetActive(true);
			taskMainItem_.loadData(asyncTaskMain);
		}
	}
}
