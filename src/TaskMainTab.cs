/*
 * When asked for its task type, this tab sets the club's task flag to 1 and returns it.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;

public class TaskMainTab : CCTabButton, ITaskTypeData
{
    public int getTaskTye()
    {
        GM.current.playerClub.flagOfTask = 1;
        return GM.current.playerClub.flagOfTask;
    }
}
