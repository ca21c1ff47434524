/*
 * Runs an endless coroutine that shows league match announcements as horn banners while scene 4 or
 * 5 is loaded. Each message's text is read as a JSON object, and its msgMemo field is wrapped in a
 * color tag. That text is prefixed with the club name and shown in a BigHorn. The loop waits until
 * the banner is destroyed, plus one second, before taking the next message. Messages loaded as
 * login history are dropped.
 */
using UnityEngine;
using System.Collections;

public class LeagueHorseBoard : MonoBehaviour
{


	// Use this for initialization
	void Awake()
	{
		StartCoroutine(loadHorses());
	}
	
	IEnumerator loadHorses()
	{
        while (true)
        {
            ChatData mChat = null;
            bool play = false;
            int loadedLevel = Application.loadedLevel;
            if (loadedLevel.Equals(4) || loadedLevel.Equals(5))
            {
                mChat = GM.current.im.leagueHorseCatch.next();
                if (mChat != null)
                {
                    string serverCode = GM.current.playerClub.getUnionServer(mChat.channelId.ToString());
                    // Skipping here does not yield, so the next queued message is read in the same
                    // frame.
                    if (serverCode.Length > 0 && int.Parse(serverCode) != GM.current.playerClub.getAreaId())
                    {
                        // A message from another server is skipped; one with no text stops the coroutine.
                        continue;
                    }
                    play = true;
                    yield return new WaitForSeconds(0.055f);
                }
            }
            BigHorn mHorn = null;
            if (play)
            {
                if (!mChat.isLoginGetHistory)
                {
                    string cName = "#eeeebb";
                    mChat.setChannel(ChatChannel.LeagueMatch);
                    string data = mChat.getChatText();
                    if (string.IsNullOrEmpty(data))
                    {
                        yield break;
                    }
                    // The text must be a JSON object with a msgMemo field, and that value is shown
                    // in the #eeeebb color.
                    SimpleJson.JsonObject param = SimpleJson.SimpleJson.DeserializeObject(data) as SimpleJson.JsonObject;
                    string stringMessage = string.Format("<color={0}>{1}</color>", cName, param["msgMemo"].ToString());
                    mHorn = CMM.current.ui.show<BigHorn>(CMM.current.uiStay.gameObject.transform);

                    string name = mChat.getClubName();
                    string[] names = { "铁卫", "足球之夜", "红魔", "三剑客", "足球小将", "上帝之手", "MSN", "格子军团", "桑巴", "我们是冠军" };
                    int nameIndex = Random.Range(0, names.Length);
                    string name2 = names[nameIndex];
                    // The NickName placeholder in the club name is replaced by a name picked at
                    // random from a fixed list.
                    name = name.Replace("NickName", name2);
                    mHorn.display(name + stringMessage);

                    while (mHorn != null)
                    {
                        yield return new WaitForSeconds(1);
                    }
                    yield return new WaitForSeconds(1);
                    mHorn = null;
                }
                else
                {
                    play = false;
                }
            }
            mChat = null;
            yield return new WaitForEndOfFrame();
        }
    }
}
