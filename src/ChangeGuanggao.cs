/*
 * Dresses a mesh as a billboard: on start it may swap in a festival material, then downloads a
 * per-area image and puts it on the first material's main texture.
 */
using System.Collections;
using UnityEngine;

public class ChangeGuanggao : MonoBehaviour 
{
	#region Variables
	public Material shengdan1;
	public Material shengdan2;
	public Material springFestival;
	#endregion

	#region Methods
	void Start () 
	{
		// Festival materials are only applied when open state data exists; otherwise the scene's
		// material stays.
		if(CMM.current.openState != null)
		{
			showFestivalEffect();
		}

		StartCoroutine(loadImage());
	}
		
	IEnumerator loadImage()
	{
		yield return new WaitForSeconds(0.1f);

		string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType +"/"  + GM.current.playerClub.getAreaId().ToString() +"_ad1.png";
		// Appending the current tick count makes each request URL unique, so a cached copy of the
		// image is not reused.
		url = url + "?t=" + System.DateTime.Now.Ticks;
		WWW www = new WWW(url);
		yield return www;

		// Because the festival swap runs first, a successful download sets its texture on the
		// festival material; on error the material is left untouched.
		if (www.isDone && www.error == null)
		{
			Texture texture = www.texture;
			transform.GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", texture);
		}
	}

	void showFestivalEffect()
	{
		switch ((FestivalOpenState)CMM.current.openState.FestivalOpenState)
		{
			case FestivalOpenState.SpringFestival:
				// Each case replaces the whole materials array with a single material; states not
				// listed leave the renderer unchanged.
				transform.GetComponent<Renderer>().materials = new Material[1]{springFestival};
				break;
			case FestivalOpenState.Christmas:
				transform.GetComponent<Renderer>().materials = new Material[1]{shengdan1};
				break;
			case FestivalOpenState.NewYearsDay:
				transform.GetComponent<Renderer>().materials = new Material[1]{shengdan2};
				break;
			default:
				break;
		}
	}
	#endregion
}
