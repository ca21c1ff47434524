/*
 * Shows a reward confirmation popup. loadData fills a container with one CommonConfirmAccessory
 * per entry of an ItemGroup, and specialLoadData does the same with SpecialConfirmAccessory for a
 * bare array, finishing each one before the next. Pressing confirm runs OnConfirm: a non-turntable
 * popup first shows a guide message for each card reward listed in SignBaller, then the popup
 * either loads the Community scene or closes. loadFlagOfNeedLoadScene and SetTurntable change that
 * ending and must be called before confirm. SetTurntable also replaces the sound that Start plays,
 * so it has to run before Start for the new sound to be heard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CommonConfirmBoard : CCMaskBehaviour
{
#pragma warning disable 649
    [SerializeField]
    protected Button             confirmButton_;
    [SerializeField]
    protected RectTransform      accessoryContentTrans_;
    [SerializeField]
    protected Text releaseDoubleText_;
   
    //自定义音频
    private string audio_ = "Audio/commonAward";

    protected ItemGroup itemGroup_;
    private bool flagOfNeedLoadScene_;
    /// <summary>
    /// Time of the last accepted click, used by confirmClick to ignore repeated clicks.
    /// </summary>
    private float tempTime_;
    private TurntableBoard turntableBoard_;
    private bool isturntable;

#pragma warning restore 649

    void Awake( )
    {

        // The double-reward label stays hidden until showReleaseDoubleInfo is called.
        if (releaseDoubleText_ != null)
        {
            releaseDoubleText_.gameObject.SetActive(false);
        }
        confirmButton_.onClick.AddListener(confirmClick);
    }

	public virtual void Start()
	{
		CMM.current.playSoundEffect(audio_);

    }

    public virtual IEnumerator loadData(ItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;

        accessoryContentTrans_.CCRemoveAllChildren();
        var length = itemGroup.groupItems.Length;
        for (int i = 0; i < length; i++)
        {
            ItemGroupItem groupItem = itemGroup.groupItems[i];
            var accessory = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);
            // Accessories are started without waiting, so they load side by side and loadData
            // returns after one frame end.
            StartCoroutine(accessory.loadData(groupItem));
        }

        yield return new WaitForEndOfFrame();
    }

    public IEnumerator specialLoadData(ItemGroupItem[] groupItems)
    {
        accessoryContentTrans_.CCRemoveAllChildren();
        var length = groupItems.Length;
        for (int i = 0; i < length; i++)
        {
            ItemGroupItem groupItem = groupItems[i];
            SpecialConfirmAccessory accessory = CMM.current.ui.show<SpecialConfirmAccessory>(accessoryContentTrans_);
            // Each accessory's coroutine finishes before the next accessory is created.
            yield return StartCoroutine(accessory.loadData(groupItem));
        }
    }

    public void loadFlagOfNeedLoadScene(bool loadScene)
    {
        flagOfNeedLoadScene_ = loadScene;
    }

    protected void confirmClick()
    {
        // A click less than 0.5 s after the last accepted one is ignored. For example, a tap 0.3 s
        // after the previous one does nothing, so OnConfirm is not started twice.
        if (Time.time - tempTime_ < 0.5f)
        {
            return;
        }
        tempTime_ = Time.time;

        StartCoroutine(OnConfirm());
    }

    protected virtual IEnumerator OnConfirm()
    {
		//签约确认
		if (itemGroup_ != null && !isturntable) 
		{
            SignBaller[] list = CCEntityFactory.createBySource<SignBaller>();
            for (int i = 0, count = itemGroup_.groupItems.Length; i < count; i++)
			{
				ItemGroupItem item = itemGroup_.groupItems [i];
				if (item.type==ClassType.Card) 
				{
					Card card = CCEntityFactory.create<Card> (item.id);
					for (int j=0,num = list.Length; j < num;j++) 
					{
						// A message is shown for every SignBaller row whose cardId matches, so a
						// card listed twice gets two messages.
						if (card.id == list[j].cardId) 
						{
							GuideShowContextSpeak speak = CMM.current.ui.show<GuideShowContextSpeak> ();
							speak.setSignBoardCard(card);
							speak.showMessage( string.Format(l.localize("哇，我们竟然能签下<color=red>{0}</color>！等一下要进行签约仪式，您一定要帅帅的出席喔。"),card.name),117);
						}
					}
				}
			}
		}
        

        yield return new WaitForEndOfFrame();
        // On the scene-change path the popup shows a loading board, waits 0.7 s, resets the lineup
        // and loads Community without closing itself.
        if (flagOfNeedLoadScene_)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            GM.current.playerClub.resetCardLineup();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            if (isturntable)
            {
                if(turntableBoard_ != null){
                    // Turntable popups notify their board before closing.
                    turntableBoard_.OnUpdata();
                }
            }

            transform.CCClose(true);

        }
    }

    public void SetTurntable(TurntableBoard borad_, string audio)
    {
        isturntable = true;
        turntableBoard_ = borad_;
        audio_ = audio;
    }
    
    public void showReleaseDoubleInfo(int count)
    {
        if (releaseDoubleText_ != null)
        {
            // The count is inserted into the localized double-reward text.
            releaseDoubleText_.text = string.Format(l.localize("解约球员获得{0}个万能碎片 暴击X2"),count);
            releaseDoubleText_.gameObject.SetActive(true);
        }
    }
}
