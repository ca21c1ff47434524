/*
 * Runs an endless coroutine that shows queued announcements one at a time as a horn banner.
 * Messages are taken off the queues only while scene 4, 5 or 6 is loaded, and GM announcements
 * come before ordinary ones. Messages loaded as login history are dropped. Two kinds of barrage
 * message go to the player club's barrage lists instead of being shown. Any other message opens a
 * BigHorn, and the loop waits for it to be destroyed before moving on.
 */
using UnityEngine;
using System.Collections;

public class HorseBoard : MonoBehaviour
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
			if (loadedLevel.Equals(4) ||loadedLevel.Equals(5) ||loadedLevel.Equals(6))
			{
                // The GM queue is read first. The ordinary horn queue is read only when the GM
                // queue returns null.
                mChat = GM.current.im.gmHorseCatch.next();
				if(mChat ==null){
	                mChat = GM.current.im.horseCatch.next();
				}
                if (mChat != null)
                {
					string serverCode = GM.current.playerClub.getUnionServer(mChat.channelId.ToString());
					// An announcement from another server is skipped and the loop moves on.
					if(serverCode.Length > 0 && int.Parse(serverCode) != GM.current.playerClub.getAreaId())
					{
						yield return new WaitForEndOfFrame();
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
                    string cName = mChat.getClubName();
                    string[] names = {"铁卫", "足球之夜", "红魔", "三剑客", "足球小将", "上帝之手", "MSN", "格子军团", "桑巴", "我们是冠军"};
                    int nameIndex = Random.Range(0, names.Length);
                    string name = names[nameIndex];
                    // The NickName placeholder in the club name is replaced by a name picked at
                    // random from a fixed list.
                    cName = cName.Replace("NickName", name);
                    string pre = mChat.message;
                    // Only the first four characters are checked, so a barrage marker counts only
                    // at the start of the message.
                    if (pre.Length > 4)
                    {
                        pre = mChat.message.Substring(0, 4);
                    }

                    if (pre.IndexOf("杯赛弹幕", System.StringComparison.Ordinal) != -1)
                    {
                        GM.current.playerClub.addNewBarrge(mChat.message);
                        GM.current.playerClub.newInfo = true;
                    }
                    else if (pre.IndexOf("公会弹幕", System.StringComparison.Ordinal) != -1)
                    {
                        GM.current.playerClub.addCurrencyBarrge(mChat.message);
                        GM.current.playerClub.newCurrencyInfo = true;
                    }
                    else
                    {
                        mHorn = CMM.current.ui.show<BigHorn>(CMM.current.uiStay.gameObject.transform);
                        // A message carrying the fixed congratulation tag is shown without the
                        // club name and with the diamond image.
                        if (mChat.message.IndexOf("<color=#ff7200>恭喜:</color>", System.StringComparison.Ordinal) != -1)
                        {
                            mHorn.display(mChat.getChatText());
                            mHorn.SetDiamondImg();
                        }
                        else mHorn.display(cName + mChat.getChatText());
                    }

                    // A destroyed Unity object compares equal to null, so this waits in one-second
                    // steps until the banner closes. For barrage messages mHorn stays null, so
                    // only the one-second gap follows.
                    while (mHorn != null)
                    {
                        yield return new WaitForSeconds(1);
                    }
                    mHorn = null;
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    // Login history messages are skipped without any wait.
                    play = false;
                }
            }
            mChat = null;
            yield return new WaitForEndOfFrame();
        }
    }
}
