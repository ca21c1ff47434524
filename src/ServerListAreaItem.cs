/*
 * One area button in the server list. loadData stores the area and its board, shows the area name
 * and sets the highlight. A click sends the area id back to the board. loadData must run before
 * any click or SetBgImg call.
 */
using UnityEngine;
using UnityEngine.UI;
public class ServerListAreaItem : MonoBehaviour
{
    [SerializeField]
    public Button AreaBtnIndex_;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Image BgImg;
    private LoginChooseServerBoard loginChooseServerBoard_;
	private ServerListArea areaInfo_;
	// Use this for initialization
	private void Awake ()
	{
		AreaBtnIndex_.onClick.AddListener (OnClick);
	}
	public void OnClick()
	{
        loginChooseServerBoard_.OnClick(areaInfo_.id);
	}
    public void loadData( ServerListArea areaInfo, LoginChooseServerBoard board ,int index)
    {
        loginChooseServerBoard_ = board;
        areaInfo_ = areaInfo;
        text.text = areaInfo.name;
        SetBgImg(index);
    }

    public void SetBgImg(int index)
    {
        // index is compared with the area id, not a list position. With id 3, only SetBgImg(3)
        // shows the background and white text.
        BgImg.gameObject.SetActive(areaInfo_.id == index);
        text.color = areaInfo_.id == index ? Color.white : Color.gray;
    }
}
