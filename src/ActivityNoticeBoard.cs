/*
 * Shows a chain of activity notice pictures, one after another. LoadData hides both buttons, shows
 * a busy board, picks an image key from the activity type and award index, and starts the
 * download. When the download ends, the busy board closes and the close button appears. Destroying
 * the board opens the next entry of the club's preActivities list, so notices chain until the list
 * runs out or is cleared. The go button jumps to the activity's screen when the activity is open
 * and the player's level is high enough.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class ActivityNoticeBoard : CCMaskBehaviour
{
    [SerializeField] Button _goBtn;

    ActivitiesInfo _info;

    [SerializeField] Image _BgImg;
    ServerBusyBoard busyBoard_;
    [SerializeField] Button _closeBtn;
    private int _index = 0;
    // Use this for initialization
    void Start()
    {
        _goBtn.onClick.AddListener(GoBtnClick);
    }

    public void LoadData(ActivitiesInfo info, int index)
    {

        _info = info;
        _index = index;
        _goBtn.gameObject.SetActive(false);
        _closeBtn.gameObject.SetActive(false);
        busyBoard_ = CMM.current.ui.show<ServerBusyBoard>(CMM.current.uiStay.gameObject.transform);
        var i = (int)info.type;
        // The image key is the type alone, or type * 1000 plus a positive award index, so type 3
        // with index 2 gives 3002. An empty index keeps the plain type, and a non-numeric one
        // throws.
        if (info.awardStartIndex != "" && Convert.ToInt32(info.awardStartIndex) > 0)
        {
            i = (int)info.type * 1000 +Convert.ToInt32(info.awardStartIndex);
        }
        KOFActivitiesGoto AG = CMM.current.activitiesGoto.FirstOrDefault(a => a.id == (int)_info.type);
        // The go button shows only when the goto entry for this type has its switch set to 1.
        _goBtn.gameObject.SetActive(AG.gotoswitch == 1);
        StartCoroutine(loadImage(i));
    }

    IEnumerator loadImage(int i)
    {
        string scurl = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/" + "ActivityNotice_" + i + ".jpg";
        // The tick count makes each request address unique, so a cached copy is not reused.
        scurl = scurl + "?t=" + DateTime.Now.Ticks;
        Debug.Log("ActivityNoticeBoard scurl:" + scurl);
        yield return new WaitForSeconds(0.1f);
        WWW scImageWWW = new WWW(scurl);
        yield return scImageWWW;
        // On a download error the old sprite stays, but the busy board still closes and the close
        // button still appears.
        if (scImageWWW.isDone && scImageWWW.error == null)
        {
            //使用从服务器端下载的最新的图片
            Texture2D texture = scImageWWW.texture;
            //正常显示图片
            Sprite sptr = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            _BgImg.sprite = sptr;
        }
        if (busyBoard_ != null)
        {
            busyBoard_.gameObject.transform.CCClose(false);
            busyBoard_ = null;
        }
        _closeBtn.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        // The next notice opens only while the list has an entry after this index; getBtn_Click
        // clears the list, so leaving for an activity ends the chain.
        if (GM.IsAlive && GM.current.playerClub.preActivities != null && GM.current.playerClub.preActivities.Length > _index + 1)
        {
            CMM.current.ui.show<ActivityNoticeBoard>(CMM.current.uiStay.gameObject.transform).LoadData(GM.current.playerClub.preActivities[_index + 1],_index+1);
        }
    }

    public void GoBtnClick()
    {
        if (_info.openState == 1)
        {
            getBtn_Click();
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format("活动开启时间为：{0}", _info.startTime), 1.5f);
            return;
        }
    }

    void getBtn_Click()
    {
        KOFActivitiesGoto AG = CMM.current.activitiesGoto.FirstOrDefault(a => a.id == (int)_info.type);
        // activeType gets the goto entry's index only for entries flagged active, otherwise 0.
        GM.current.playerClub.activeType = AG.isActive ? AG.index : 0;
        if (GM.current.playerClub.level >= AG.level)
        {
            // Any open activity list or career board is closed before the target screen is opened
            // by its class name.
            Component activityBoard = CMM.current.ui.GetComponentInChildren<AllActivityBoard>();
            if (activityBoard != null)
                UIExtend.CCClose(activityBoard.transform);

            Component careerComponent = CMM.current.ui.GetComponentInChildren<CareerMatchBoard>();
            if (careerComponent != null)
                UIExtend.CCClose(careerComponent.transform);

            CMM.current.ui.show(Type.GetType(AG.gotoClassName));
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format("等级达到{0}后开放", AG.level), 1.5f);
            return;
        }
        // Reached only when the target screen opened; clearing preActivities stops OnDestroy from
        // opening the next notice.
        GM.current.playerClub.preActivities = null;

        UIExtend.CCClose(transform);
    }
}
