/*
 * Tracks which camera in the inherited switch list is current, registers with the core game
 * manager in Start, and lets callers toggle that camera or close and reopen the whole group.
 */
using UnityEngine;

public class PRIVORASwitchCameras : PRIVORASwitchEnableObject
{
  public Camera current;

  private bool isClose;

  protected override void Start()
  {
    base.Start();
    PRIVORACoreGameManager.current.switchCameras = this;
    // Sets current once here so it is valid before any switch happens.
    this.OnSwitched();
  }

  protected override void OnSwitched()
  {
    this.current = this.lst_[this.currentIdx_].GetComponent<Camera>();
  }

  public void correctCurrentCamera()
  {
    this.current.gameObject.GetComponent<PRIVORACameraBaseController>().correctCamera();
  }

  public void activeOrInactiveCamera(bool active)
  {
    if (!this.current)
    {
      Debug.Log("当前相机 current == null");
    }
    else
    {
      // Returns early when the requested state already matches activeSelf, so SetActive runs only
      // on a real change.
      if (!(active && !this.current.gameObject.activeSelf) && (active || !this.current.gameObject.activeSelf))
        return;
      this.current.gameObject.SetActive(active);
    }
  }

  public bool isCanOpen()
  {
    return !this.isClose;
  }

  public void closeCameraNow()
  {
    // isClose keeps isCanOpen returning false until openCameraNow clears it.
    this.isClose = true;
    this.gameObject.SetActive(false);
  }

  public void openCameraNow()
  {
    this.isClose = false;
    this.gameObject.SetActive(true);
  }
}
