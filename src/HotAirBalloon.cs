/*
 * Downloads two images from the game server one after another and then shows one on this object's
 * mesh material. Start sizes the texture array and starts the loader, which waits for each
 * download to finish before calling ShowHotAirBalloonImage. Each later public call shows the next
 * loaded image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
/// <summary>
/// APP活动引导
/// </summary>
public partial class HotAirBalloon :MonoBehaviour
{
	[SerializeField]
	private Animator animator_;

	/// <summary>
	/// 当前显示ID
	/// </summary>
	private int CurrentIndex=0;

	/// <summary>
	/// 热气球图片
	/// </summary>
	private Texture[] hotAirBalloonTextures_;

	void Start ()
	{
	    hotAirBalloonTextures_=new Texture[2];
		StartCoroutine(LoadAllHotAirBalloonImage());
	}


	/// <summary>
	/// 加载所有热气球图片
	/// </summary>
	/// <returns></returns>
	IEnumerator LoadAllHotAirBalloonImage()
	{
		for(int i = 0; i <hotAirBalloonTextures_.Length; i++)
		{
			yield return StartCoroutine(LoadHotAirBalloonImage(i));
		}
		ShowHotAirBalloonImage();
	}

	/// <summary>
	/// 加载热气球图片
	/// </summary>
	IEnumerator LoadHotAirBalloonImage(int index)
	{
		// For index 0 the file name ends in "_cup1.png", and for index 1 it ends in "_cup2.png".
		string url="http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/" + GM.current.playerClub.getAreaId() + "_cup"+(index+1)+".png";
		// The current tick count makes every request URL different, so a cached copy is not
		// reused.
		url+="?t="+System.DateTime.Now.Ticks;
		yield return new WaitForSeconds(0.1f);
		var request = UnityWebRequestTexture.GetTexture(url);      
		yield return request.SendWebRequest();
		if(request.isDone)
			if (request.error==null)
			{
			var _texture=((DownloadHandlerTexture)request.downloadHandler).texture;
			hotAirBalloonTextures_[index]=_texture;
			}
		yield return new WaitForSeconds(0.1f);
	}


	/// <summary>
	/// 显示图片
	/// </summary>
	public void ShowHotAirBalloonImage()
	{
		// Wraps the index back to 0 after the last slot, so successful calls show slot 0, then 1,
		// then 0 again.
		if(CurrentIndex>=hotAirBalloonTextures_.Length)
			CurrentIndex=0;
		// A slot whose download failed stays null: nothing is shown and the index does not
		// advance.
		if(hotAirBalloonTextures_[CurrentIndex]!=null)
		{
			GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex",hotAirBalloonTextures_[CurrentIndex]);
			CurrentIndex++;
			if(!animator_.enabled)
				animator_.enabled=true;
		}
	}
}
