/*
 * Start fills the linked DrawBoardItem with a ListAndExpireTime keyed by the captain club id,
 * calls guildeLimit, and hands the item a reference to this step. Update closes the view once
 * needGuide(6201) returns true.
 */
using UnityEngine;
using System.Collections;

public class GuideStep6_201 : GuideStep {

    public DrawBoardItem drawBoardItem_;
    // Use this for initialization
    void Start ()
    {
        ListAndExpireTime get = new ListAndExpireTime();
        // A zero or negative captionClubId falls back to 1, so 0 gives id 1.
        get.id = (GM.current.playerClub.captionClubId > 0) ? GM.current.playerClub.captionClubId : 1;
        if (drawBoardItem_ != null)
        {
            drawBoardItem_.loadData(get, null, 1);
            //特殊称号抽取十连抽会有十张卡一起抽的情况，一起设置特殊阵位
            drawBoardItem_.guildeLimit();
            //特殊赋值
            drawBoardItem_.guideStep6_201 = this;
        }
    }
	
    protected override IEnumerator OnHandPosClick()
	{
        yield return new WaitForEndOfFrame();
	}

    // Update is called once per frame
    void Update ()
    {
        //一直得不到新卡
        if (GM.current.playerClub.needGuide(6201))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
