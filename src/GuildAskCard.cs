/*
 * Sends a request for a card to the guild. The confirm button first checks that societyAskCount is
 * above zero. The coroutine then screens the typed text against every ForbidClubName entry and
 * either sends a BorrowCardWrapper with the chosen quality, position and message or shows
 * ClubInfoNameWarning. On success it reloads the rent board of the GuildInfoBoard found under this
 * object's parent and closes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildAskCard : MonoBehaviour
{
    [SerializeField]
    private Button sureBtn_;

    [SerializeField]
    private InputField text_;

    [SerializeField]
    private GuildGroupCardPosition guildGroupCardPosition;
    [SerializeField]
    private GuildGroupCardQuality guildGroupCardQuality;

    private GuildInfoBoard guildInfoBoard_;

    void Start()
    {
        // Looked up once in Start among the parent's children; the success path later relies on
        // this lookup having found a board.
        guildInfoBoard_ = transform.parent.GetComponentInChildren<GuildInfoBoard>();
        sureBtn_.onClick.AddListener(clickSure);
    }

    void clickSure()
    {
        Debug.Log(text_.text);
        if (GM.current.playerClub.societyAskCount > 0)
        {
            StartCoroutine(AskWapeer());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("你的请求次数已经用完！"), 1.5f);
	    }
    }

    IEnumerator AskWapeer()
    {
        // An empty field sends a default request message instead.
        string inputText = text_.text == "" ? "请大家多多帮助。谢谢" : text_.text;
	    
	    bool isState = true;
	    // Any entry whose character appears in the typed text blocks the request. The default
	    // message is not screened, because the check reads text_.text.
	    ForbidClubName[] forbidClubNames = CCEntityFactory.createBySource<ForbidClubName>();
		            for (int i = 0, max = forbidClubNames.Length; i < max; i++)
		            {
		            if (text_.text.Contains(forbidClubNames[i].character))
		                {
		                    isState = false;
		                }
		            }
	    if (isState)
	    {
            BorrowCardWrapper wrapper = new BorrowCardWrapper();
            wrapper.cardAbility = guildGroupCardQuality.chooseCardQuality;
            wrapper.cardPosition = guildGroupCardPosition.choseCardPosition;
            wrapper.inputText = inputText;
            yield return StartCoroutine(wrapper.sync());
            Debug.Log(wrapper.societyId);
            // On a server error nothing is updated and the card stays open.
            if (wrapper.hasServerError)
           {
               yield break;
           }else{
               wrapper.syncToMemory();
               guildInfoBoard_.guildRentBoard_.Load();
               UIExtend.CCClose(transform, true);
               wrapper = null;
           }
	    }else{
	        CMM.current.ui.show<ClubInfoNameWarning>();
	    }
    }
}
