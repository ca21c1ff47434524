/*
 * Shows the tip board for the locked girl dressing room. On each enable it displays consume item
 * 1101 with its icon and quality frame. It then scans the player's consume items for that id and
 * shows either "1/1" with an open button or "0/1" with a get button. The get button opens the
 * activity board. The open button, when the item is held, sends a request and on success closes
 * this board and opens the girl dressing room.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GengYinShiGirlTip : CCMaskBehaviour {

    [SerializeField] Button OpenBtn_;
    [SerializeField] Button GetBtn_;
    [SerializeField] Text numberText_;
    [SerializeField] Text tipText_; //description text
    [SerializeField] Image qualityAvatar_;
    [SerializeField] Image itemAvatar_;

    //whether the player owns the key
    private bool isHave;

    void Awake() {
        OpenBtn_.onClick.AddListener(OnClickOpen);
        GetBtn_.onClick.AddListener(OnClickGet);
    }

    /// <summary>
    /// loadData runs on every enable, not only the first time.
    /// </summary>
    void OnEnable() {
        loadData();
    }

    //first load this.data.
    void loadData() {

        // The item is built from the factory only for display, using its type, resource and
        // quality ids.
        Item roomKey = CCEntityFactory.create(ClassType.ConsumeItem, 1101) as Item;
        itemAvatar_.sprite = CMM.current.ui.createSprite(roomKey.type, roomKey.resId);
        qualityAvatar_.gameObject.SetActive(true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, roomKey.qualityId); ;
        itemAvatar_.sprite = CMM.current.ui.createSprite(roomKey.type, roomKey.resId);

        //judge whether the user have the key or not.
        Item[] consumeItemList = GM.current.playerClub.items.Where(a => a.type == ClassType.ConsumeItem).ToArray();
        for (int j = 0, len = consumeItemList.Length; j < len; j++) {
            if (consumeItemList[j].id == 1101) {
                isHave = true;
                break;
            }
        }

        //judge whether user have the key,decided the state of components.
        if (isHave) {
            numberText_.text = "1/1";
            GetBtn_.gameObject.SetActive(false);
            OpenBtn_.gameObject.SetActive(true);
        }else {
            numberText_.text = "0/1";
            GetBtn_.gameObject.SetActive(true);
            OpenBtn_.gameObject.SetActive(false);
        }

        // The tip text is the memo of AssistantJersey 1001.
        AssistantJersey aj = CCEntityFactory.create<AssistantJersey>(1001);
        tipText_.text = aj.memo;
    }

    //click get activity button to open all activity board.
    void OnClickGet() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<AllActivityBoard>();
    }

    //cick open
    void OnClickOpen() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Without the key, only a message shown for 1.5 seconds appears.
        if (isHave) {
            StartCoroutine(requestDressRoomGirl());
        }else {
            CMM.current.ui.showSingletonMessage(l.localize("您还未获取小秘书更衣室的钥匙！"), 1.5f); ;
        }
    }

    /// <summary>
    /// On a server error the board stays open. On success the response is stored in memory before
    /// this board closes and the girl dressing room opens.
    /// </summary>
    IEnumerator requestDressRoomGirl() {
        startSecretaryDressRoomdWrapper wrapper = new startSecretaryDressRoomdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        transform.CCClose(true);
        CMM.current.ui.show<DressingRoomGrilBoard>();
    }

}
