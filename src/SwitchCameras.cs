/*
 * Start collects the direct children as views and picks one: the saved index, else the first child
 * already active, else view 0. It leaves only that view active. Switch and OnSwitching change the
 * view later and save the new index. OnSwitched runs after every change and refreshes current,
 * which correctCurrentCamera, setSmoothTime and activeOrInactiveCamera act on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match camera views: direct children kept in order, exactly one of them active. current is
/// the active view's Camera, and the chosen index is saved per channel, area and account.
/// </summary>
public class SwitchCameras : MonoBehaviour
{
    public Camera current;

    protected int currentIdx_ = -1;
    protected List<GameObject> lst_;
    /// <summary>
    /// The view that was active before the last change; Start sets it to the view it opens on.
    /// </summary>
    public int lastIndex { get; private set; }
    public int currentIndex { get { return currentIdx_; } }
    public GameObject getObjectByIndex(int idx) { return lst_[idx]; }

    protected virtual void Start()
    {
        CoreGameManager.current.switchCameras = this;
        lst_ = new List<GameObject>();

        // This also returns inactive objects and deeper descendants; the loop below keeps only
        // direct children, in hierarchy order.
        var cameras = GetComponentsInChildren<Transform>(true);

        var data = DiskDataFactory.createFromDisk<MatchDiskData>(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_MatchDiskData");
        if (data == null)
        {
            data = new MatchDiskData();
        }
        currentIdx_ = data.flagOfSwitchCameras;
        // YoungCup and Guide matches open on view 1 whatever was saved, and Start does not save
        // that choice.
        if (CoreGameManager.currentMatchType == MatchType.YoungCup || CoreGameManager.currentMatchType == MatchType.Guide)
        {
            currentIdx_ = 1;
        }
        int idx = 0;
        foreach (var camera in cameras)
        {
            if (camera.parent == transform)
            {
                lst_.Add(camera.gameObject);
                if (camera.gameObject.activeSelf)
                {
                    // The first active child becomes the view only when the saved index is
                    // negative. Every other active child is switched off here, so with a saved
                    // index even the saved view stays off until the step below turns it on.
                    if (currentIdx_ < 0)
                    {
                        currentIdx_ = idx;
                    }
                    else
                    {
                        camera.gameObject.SetActive(false);
                    }
                }
                idx++;
            }
        }

        // Both zero and a still-negative index (nothing saved and no child active) open on view 0.
        if (currentIdx_ <= 0)
        {
            lastIndex = 0;
            currentIdx_ = 0;
            lst_[currentIdx_].SetActive(true);
        }
        else
        {
            // A saved index past the child count falls back to view 0.
            if (lst_.Count > currentIdx_)
            {
                lastIndex = currentIdx_;
                lst_[currentIdx_].SetActive(true);
            }
            else
            {
                lastIndex = 0;
                currentIdx_ = 0;
                lst_[currentIdx_].SetActive(true);
            }
        }
        OnSwitched();
    }

    public void Switch(int index)
    {
        lastIndex = currentIndex;
        // The index is used as given: every view is switched off except the one it names.
        currentIdx_ = index;
        for (int i = 0; i < lst_.Count; ++i)
        {
            lst_[i].SetActive(i == currentIdx_);
        }
        saveIndex();
        OnSwitched();
    }

    public virtual void OnSwitching()
    {
        lastIndex = currentIndex;
        // Steps to the next view and wraps around: with 3 views, index 2 goes to 0.
        currentIdx_ += 1;
        if (currentIdx_ >= lst_.Count)
        {
            currentIdx_ = 0;
        }
        for (int i = 0; i < lst_.Count; ++i)
        {
            lst_[i].SetActive(i == currentIdx_);
        }
        saveIndex();
        OnSwitched();
    }

    // 保存记忆的机位
    private void saveIndex()
    {
        // This is the same key Start reads, so a later Start opens on the view saved here.
        var tag = CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId;
        var data = DiskDataFactory.createFromDisk<MatchDiskData>(tag + "_MatchDiskData");
        if (data == null)
        {
            data = new MatchDiskData();
        }
        data.flagOfSwitchCameras = currentIdx_;
        data.saveResponse(tag);
    }

    protected virtual void OnSwitched()
    {
        current = lst_[currentIdx_].GetComponent<Camera>();
    }

    public void correctCurrentCamera()
    {
        current.gameObject.GetComponent<CameraBaseController>().correctCamera();
    }

    /// <summary>
    /// After a snap (correctCurrentCamera) the active view goes back to following smoothly: it is
    /// switched off and on again so its controller starts over from the corrected pose.
    /// </summary>
    public void setSmoothTime()
    {
        activeOrInactiveCamera(false);
        activeOrInactiveCamera(true);
    }

    public void activeOrInactiveCamera(bool active)
    {
        if (current == null)
        {
            Debug.Log("当前相机 current == null");
            return;
        }
        if (current.gameObject.activeSelf != active)
        {
            current.gameObject.SetActive(active);
        }
    }
}
