/*
 * Speech-bubble guide that shows a supplied message and, for some guide ids, opens a follow-up
 * board when tapped. Start may take the worn assistant jersey model from the object pool under
 * role3D, move it and its children to the UI layer and dress it. showMessage stores the text and
 * loads one guide id; refreshId then shows that text, and a click goes straight to OnHandPosClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideShowContextSpeak : GuideChangJing {
    private string message_ = "";
    [SerializeField]
    protected Transform role3D;
    private Card card_;
    private AssistantJersey assistantJersey;

    private GameObject real3DBallerObj_;
    public bool isRealClose;
    public GameObject light_;

    private void Start()
    {
        // Returns early, with no model, when the club cannot load it or wears no assistant jersey.
        if (!GM.current.playerClub.CanLoadAssistantJerseyModel)
        {
            return;
        }

        assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
        if (assistantJersey == null)
        {
            return;
        }
        string pre = "Prefabs/DressingGirl/" + assistantJersey.modelName;
        string name = assistantJersey.modelName + "(Clone)";
        // The pool key is the model name plus "(Clone)", with the prefab taken from the
        // DressingGirl folder.
        real3DBallerObj_ = GM.current.objectPool.pop(name, pre, role3D.transform);
        real3DBallerObj_.layer = LayerMask.NameToLayer("UI");
        // GetComponentsInChildren includes the root, so the root's layer is set again in the loop.
        Transform[] trans = real3DBallerObj_.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            t.gameObject.layer = LayerMask.NameToLayer("UI");
        }

        if (real3DBallerObj_ != null)
        {
            real3DBallerObj_.GetComponent<girlClothChose>().changeCloth(assistantJersey);
        }

        // Reached only when a model was loaded; it reads the first loaded guide id, so guideIds_
        // must be filled before Start, and id 596 turns light_ off.
        if (guideIds_[0] == 596)
        {
            setLight();
        }
        
    }

    public void setLight()        //设置灯光
    {
        light_.gameObject.SetActive(false);
    }

    public void showMessage(string message, int guideId)
    {
        message_ = message;
        loadData(new int[] { guideId });
    }

    protected override void refreshId()
    {
        // Shows the stored message and makes its parent visible instead of per-id text.
        context_.transform.parent.gameObject.SetActive(true);
        context_.text = message_;
    }

    protected override void click()
    {
        // Does not call base.click; the tap only runs the handler below.
        StartCoroutine(OnHandPosClick());
    }

    protected override IEnumerator OnHandPosClick()
    {
        // 116 sets isRealClose, 117 opens the sign board when a card was set, 595 and 596 open
        // their boards; any other id just closes.
        if (guideIds_[0] == 116)
        {
            isRealClose = true;
        }
        else if (guideIds_[0] == 117)
        {
            if (card_ != null)
            {
                CMM.current.ui.show<SignNewBallerBoard>().loadData(card_);
            }
        }
        else if (guideIds_[0] == 595)
        {
            CMM.current.ui.show<GuideStep5_95>();
        }
        else if (guideIds_[0] == 596)
        {
            CMM.current.ui.show<GuideYongCupWin>();
        }

        UIExtend.CCClose(transform);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Needed before the tap for guide 117, otherwise no sign board opens.
    /// </summary>
    public void setSignBoardCard(Card card)
    {
        card_ = card;
    }
}
