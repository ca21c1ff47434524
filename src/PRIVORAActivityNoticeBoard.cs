/*
 * Shows a notice for the first entry of CMM.current.privoraActivitiesGoto. It records that entry's
 * index as the active type, downloads the entry's banner from the game server into the background
 * image, and only then reveals the close button. The go button replaces any open activity board
 * with a fresh one opened at that entry, then closes this notice.
 */
using IFix.Core;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActivityNoticeBoard : PRIVORAMaskBehaviour
{

    [SerializeField]
    private Button _goBtn;

    [SerializeField]
    private Image _BgImg;

    [SerializeField]
    private Button _closeBtn;

    void Start()
    {
        _goBtn.onClick.AddListener(getBtn_Click);
        LoadData();
    }
    PRIVORAActivitiesGoto privoRaActivitiesGoto_;
    public void LoadData()
    {
        // The close button stays hidden until loadImage finishes, whether or not the download
        // succeeds.
        _closeBtn.gameObject.SetActive(false);
        privoRaActivitiesGoto_ = CMM.current.privoraActivitiesGoto[0];
        DFCGM.current.PRIVORAPlayerClub.activeType = privoRaActivitiesGoto_.index;
        StartCoroutine(loadImage(privoRaActivitiesGoto_.image));
    }

    private IEnumerator loadImage(string image)
    {
        string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/" + image + ".jpg";
        // The tick timestamp makes each request URL unique, which sidesteps cached copies.
        url = url + "?t=" + System.DateTime.Now.Ticks;
        Debug.Log("PRIVORAActivityNoticeBoard scurl:" + url);
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone && www.error == null)
        {
            Texture2D temp = www.texture;
            // The sprite covers the whole downloaded texture, with its pivot at the centre.
            Sprite tempSp = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));
            _BgImg.sprite = tempSp;
        }
        _closeBtn.gameObject.SetActive(true);
    }
    private void getBtn_Click()
    {
        PRIVORAAllActivityBoard tempActivity = CMM.current.ui.GetComponentInChildren<PRIVORAAllActivityBoard>();
        if (tempActivity != null)
        {
            UIDFCExtend.PRIVORAClose(tempActivity.transform, true);
        }
        // The new board jumps to the same entry that LoadData recorded.
        CMM.current.ui.showPRIVORAScale<PRIVORAAllActivityBoard>("Prefabs/UI/Active/").OnClick(privoRaActivitiesGoto_.index);
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
}
