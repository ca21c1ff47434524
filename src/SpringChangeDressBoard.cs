/*
 * Each time the board is enabled, it fetches the activity info and downloads a banner image named
 * after the award start index. It then shows that image and the activity's time range. The go
 * button opens the shop board only when the club level meets the level of the matching goto entry.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SpringChangeDressBoard : MonoBehaviour
{
	
	[SerializeField]
	private Button _goBtn;
	[SerializeField]
	private Text _time;
	[SerializeField]
	private Image _imgBg;
	private ServerBusyBoard busyBoard_;
	private bool _state;

	void Start()
	{
		this._goBtn.onClick.AddListener(GoBtnClick);
	}
	void OnEnable()
	{
		StartCoroutine(Received());
		// The button and image stay hidden until Received finishes, and they remain hidden if the
		// server returns an error.
		_goBtn.gameObject.SetActive(false);
		_imgBg.gameObject.SetActive(false);
	}

	private IEnumerator Received()
	{
        var activityInfo = new SpringChangeDressActivityInfo { activityId = 19 };
		yield return StartCoroutine(activityInfo.sync());
		if (activityInfo.hasServerError) yield break;
		activityInfo.syncToMemory();


        string url = "http://"+ CMM.current.gameConfig.serverHost+ "/"+ CMM.current.gameConfig.channelType + "/ActivityImage_" + activityInfo.awardStartIndex+".png";
        // Appending the current tick count gives each request a different URL.
        url += "?t=" + System.DateTime.Now.Ticks;

        yield return new WaitForEndOfFrame();

        WWW www = new WWW(url);

        yield return www;

        // If the download fails, the image keeps its current sprite, but the button, image and
        // time text are still shown.
        if (www.isDone && www.error == null)
        {
            Texture2D huan_nap = www.texture;
            // The sprite covers the whole texture and is pivoted at its centre.
            Sprite mSprite = Sprite.Create(huan_nap, new Rect(0, 0, huan_nap.width, huan_nap.height), new Vector2(0.5f, 0.5f));
            this._imgBg.sprite = mSprite;
        }
		_goBtn.gameObject.SetActive(true);
		_imgBg.gameObject.SetActive(true);

		this._time.text = string.Format("{0} 至 {1}", activityInfo.startTime, activityInfo.endTime);
	}
	
	private void GoBtnClick()
	{
		var kofActivityLevel = CMM.current.activitiesGoto.FirstOrDefault ((KOFActivitiesGoto obj) => obj.id == 19);
		// At or above the required level, the shop board opens and the enclosing AllActivityBoard
		// closes. Below it, a message shows the required level.
		if (GM.current.playerClub.level >= kofActivityLevel.level) {
			CMM.current.ui.show<ShopGoldenAwardsBoard> ();
			(GetComponentInParent<AllActivityBoard> ()).transform.CCClose ();
		} else {
			CMM.current.ui.showSingletonMessage (string.Format ("等级达到{0}后开放", kofActivityLevel.level));
		}
	}
}
