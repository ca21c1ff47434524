/*
 * Panel for a guild's QQ group number. Players whose societyPrivilegeId is below 3 get an editable
 * input with a save button, and everyone else sees the number as read-only text. Both views can
 * pass the stored number to CCSDKManager to join the group. Start reads the player club's society
 * once into tempSociety_ and fills whichever view is active. Saving runs a coroutine that sends
 * the trimmed input through UpdateQQGroupWrapper, applies the result with syncToMemory on success,
 * and shows a confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildAddQQGroupBoard : CCMaskBehaviour
{
    [SerializeField]
    private Button btnClose_;

    [SerializeField]
    private GameObject leaderObj_;

    [SerializeField]
    private InputField input_;

    [SerializeField]
    private Button btnSave_;

    [SerializeField]
    private Button btnGoto_;

    [SerializeField]
    private GameObject normalObj_;

    [SerializeField]
    private Text groupNum_;

    [SerializeField]
    private Button btnEnter_;

    [SerializeField]
    private string desc_;

    /// <summary>
    /// Set once in Start; OnGotoClick reads the group number from this reference.
    /// </summary>
    private Society tempSociety_ = null;

    void Start()
    {
        btnSave_.onClick.AddListener(OnSaveClick);
        btnClose_.onClick.AddListener(OnCloseClick);
        btnGoto_.onClick.AddListener(OnGotoClick);
        btnEnter_.onClick.AddListener(OnGotoClick);

        tempSociety_ = GM.current.playerClub.society;
        // Exactly one of the two objects is active: privilege 0–2 shows the editor, and 3 or more
        // shows the read-only view.
        leaderObj_.SetActive(GM.current.playerClub.societyPrivilegeId < 3);
        normalObj_.SetActive(GM.current.playerClub.societyPrivilegeId >= 3);
        if(tempSociety_ != null && !string.IsNullOrEmpty(tempSociety_.qqGroup)){
            if(GM.current.playerClub.societyPrivilegeId < 3){
                input_.text = tempSociety_.qqGroup;
            }else{
                groupNum_.text = desc_ + tempSociety_.qqGroup;
            }
        }
    }

    /// <summary>
    /// Guards against overlapping saves. It is set before the request and cleared on both the error
    /// path and the success path, so a failed save can be retried.
    /// </summary>
    bool updateClick = false;

    void OnSaveClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        // This check looks at the raw text, and the coroutine trims the value before sending it.
        if(string.IsNullOrEmpty(input_.text)){
            CMM.current.ui.showSingletonMessage(l.localize("QQ群号不能为空！"),1.5f);
            return;
        }
        StartCoroutine(updateQQGroup_Ie());
    }

    IEnumerator updateQQGroup_Ie(){
        // A second save started while one is still in flight ends here at once.
        if (updateClick)
        {
            yield break;
        }
        updateClick = true;
        UpdateQQGroupWrapper wrapper = new UpdateQQGroupWrapper();
        wrapper.societyId = GM.current.playerClub.societyId;
        wrapper.qqGroup = input_.text.Trim();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError){
            updateClick = false;
            yield break;
        }else{
            wrapper.syncToMemory();
            // The success message waits until the end of the frame after syncToMemory.
            yield return new WaitForEndOfFrame();
            CMM.current.ui.showSingletonMessage(l.localize("保存成功！"),1.5f);
            updateClick = false;
            yield break;
        }


    }

    void OnCloseClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        UIExtend.CCClose(transform, true);
    }

    void OnGotoClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        // Both btnGoto_ and btnEnter_ land here; if no number is stored, a message is shown
        // instead of calling the SDK.
        if(string.IsNullOrEmpty(tempSociety_.qqGroup)){
            CMM.current.ui.showSingletonMessage(l.localize("公会还没有添加QQ群！"),1.5f);
            return;
        }
        CCSDKManager.current.addQQGroup(tempSociety_.qqGroup.Trim());
    }
}
