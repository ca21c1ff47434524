/*
 * Tab button that, once Start has hooked up taskMainButton_, asks the nearest TaskBoard among its
 * parents to load main-task data on every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskMainBoard : CCTabButton
{
    [SerializeField]
    protected Button taskMainButton_;

    private void Start()
    {
        taskMainButton_.onClick.AddListener(taskMainButton_click);
    }

    private void taskMainButton_click()
    {
        UIExtend.CCFindInParents<TaskBoard>(transform).getTaskMainData(true);
    }
}
