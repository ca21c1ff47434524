/*
 * Unlock tip for the girl dressing room, built around consume item 1101. Each time the tip is
 * enabled it refreshes items from the server, shows that item's icon and quality frame, and checks
 * whether the club holds it. Holding it shows "1/1" and the open button; otherwise it shows "0/1"
 * and the get button. Open asks the server to start the room, then closes the tip and opens the
 * girl board. Get opens the activity board.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGengYinShiGirlTip : PRIVORAMaskBehaviour {
    [SerializeField]
    private Button OpenBtn_;
    [SerializeField]
    private Button GetBtn_;
    [SerializeField]
    private Text numberText_;
    [SerializeField]
    private Text tipText_;
    [SerializeField]
    private Image qualityAvatar_;//品质
    [SerializeField]
    private Image itemAvatar_;//图片

    private bool isHave;


    private void Awake()
    {
        OpenBtn_.onClick.AddListener(OnClickOpen);
        GetBtn_.onClick.AddListener(OnClickGet);
    }
    /// <summary>
    /// OnEnable runs every time the tip becomes active, so the count and buttons are rebuilt on
    /// each showing.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine( loadData());
    }

    IEnumerator loadData()
    {
        PRIVORAItemWrapper wrapper = new PRIVORAItemWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops here, and the icons, count and buttons keep their
        // earlier values.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();

        PRIVORAItem item = PRIVORAEntityFactory.create(PRIVORAClassType.PRIVORAConsumeItem, 1101) as PRIVORAItem;
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        qualityAvatar_.gameObject.SetActive(true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        // Only consume items are scanned for id 1101. isHave is only ever set to true, so once
        // found it stays true for this instance even after later refreshes.
        PRIVORAItem[] itemArray = DFCGM.current.PRIVORAPlayerClub.items.Where(a => a.type == PRIVORAClassType.PRIVORAConsumeItem).ToArray();
        for (int i = 0, y = itemArray.Length; i < y; i++)
        {
            if (itemArray[i].id == 1101) isHave = true;
        }
        if (isHave)
        {
            numberText_.text = "1/1";
            GetBtn_.gameObject.SetActive(false);
            OpenBtn_.gameObject.SetActive(true);
        }
        else
        {
            numberText_.text = "0/1";
            GetBtn_.gameObject.SetActive(true);
            OpenBtn_.gameObject.SetActive(false);
        }
        // The tip text is the memo of fashion entity 17.
        tipText_.text = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(17).memo;
    }
    private void OnClickGet()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var a=CMM.current.ui.show<PRIVORAAllActivityBoard>("Prefabs/UI/Active/");
        a.OnClick(0);

    }

    private void OnClickOpen()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // isHave is checked again here, so a click with no key shows a message instead of sending
        // a request.
        if (isHave)
        {
            StartCoroutine( requestDressRoomGirl());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您还未获取小秘书更衣室的钥匙！"));
        }
    }
    IEnumerator requestDressRoomGirl()
    {
        var wrapper = new DFCstartSecretaryDressRoomdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();

        // The tip closes and the girl board opens only after the server call succeeds.
        UIDFCExtend.PRIVORAClose(transform);
        CMM.current.ui.show<PRIVORADressingRoomGrilBoard>("Prefabs/UI/DressRoom/");
    }
}
