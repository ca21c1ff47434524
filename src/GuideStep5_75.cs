/*
 * loadData shows the optional TaskMainItem and fills it with the given task; with none linked, it
 * does nothing.
 */
using UnityEngine;

public class GuideStep5_75 : GuideStepEvents
{

    [SerializeField]
    protected TaskMainItem taskMainItem_;

    public void loadData(AsyncTaskMain asyncTaskMain)
    {
        if (taskMainItem_ != null)
        {
            taskMainItem_.gameObject.SetActive(true);
            taskMainItem_.loadData(asyncTaskMain);
        }
    }
}
