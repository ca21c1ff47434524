/*
 * Runs an endless coroutine that plays scrolling banner messages one at a time while the active
 * scene has build index 8 or 9. Each pass takes the next message from firstHorseCatchs and falls
 * back to horseCatchs. It shows the message through a PRIVORAHorseItem and waits until that item
 * destroys itself before taking another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORAHorseBoard : MonoBehaviour {

	private void Awake() {
        StartCoroutine(loadHorses());
	}

    
    private IEnumerator loadHorses() {
        bool enable = false;
        PRIVORAChatData data;
        PRIVORAHorseItem item;
        // Loops for the object's lifetime. With no message, or outside those scenes, it checks
        // again after the frame ends.
        while (true) {
            if (SceneManager.GetActiveScene().buildIndex.Equals(8) ||
                                SceneManager.GetActiveScene().buildIndex.Equals(9)) {
                data = DFCGM.current.chatManager.firstHorseCatchs.Next();
                if (data == null) {
                    data = DFCGM.current.chatManager.horseCatchs.Next();
                }
                if (data != null && data.chatClubMsg != null) {
                    enable = true;
                    yield return new WaitForSeconds(0.055f);
                    string name = data.getClubName();

                    string[] strArray = { "铁卫", "足球之夜", "红魔", "三剑客", "足球小将", "上帝之手", "MSN", "格子军团", "桑巴", "我们是冠军" };
                    // Random.Range with ints excludes the maximum, so the index runs from 0 to
                    // strArray.Length - 1.
                    int length = UnityEngine.Random.Range(0, strArray.Length);
                    string clubName = strArray[length];
                    // Any "NickName" text in the formatted club name is replaced by the randomly
                    // picked entry.
                    name = name.Replace("NickName", clubName);

                    item = CMM.current.ui.show<PRIVORAHorseItem>("Prefabs/UI/Chat/", CMM.current.uiStay.gameObject.transform);
                    item.display(name + data.getChatText());
                    // A destroyed item compares equal to null in Unity. PRIVORAHorseItem destroys
                    // itself after scrolling, then a 1 s gap follows.
                    while (item != null) {
                        yield return new WaitForSeconds(1);
                    }
                    yield return new WaitForSeconds(1);
                    enable = false;
                    item = null;
                }
                data = null;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
