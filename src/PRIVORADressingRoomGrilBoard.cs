/*
 * Shows a 3D model of the assistant in either a normal or a fashion outfit, and lets the player
 * switch between the two. On Start it wires the buttons, fetches fashion data from the server and
 * loads both outfit sources. It then picks an outfit from the club's clothesState: 1 shows
 * fashion, but only when a fashion jersey exists. Switching sends the flipped state to the server
 * and redraws the model only if the call succeeds. Model objects come from the shared object pool,
 * and the one being replaced goes back to the pool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORADressingRoomGrilBoard : PRIVORAMaskBehaviour
{
    /// <summary>
    /// Model id now loaded. Starting at -1 makes the first setCurrent3DObj call load a model,
    /// unless a jersey's model is itself -1.
    /// </summary>
    private int model = -1;
    public PRIVORAAssistantJerseyReplacement NormalAssistantJersey;
    public PRIVORAAssistantJerseyReplacement FashionAssistantJersey;
    [SerializeField]
    private Button closeBtn_;
    [SerializeField]
    protected Transform baller3D_;
    [SerializeField]
    private Button normalShowBtn_;
    [SerializeField]
    private Button fashionShowBtn_;
    public GameObject real3DBallerObj_;
    private GameObject current3DObj_;
    private PRIVORAAssistantJerseyFashion selectAssistantJersey;
    private Vector3 startPos_;
    private void Start()
    {
        closeBtn_.onClick.AddListener(closeClick);
        normalShowBtn_.onClick.AddListener(normalShowClick);
        fashionShowBtn_.onClick.AddListener(fashionShowClick);
        loadInfo();
    }
    void loadInfo()
    {
        StartCoroutine(FashionCloths());

    }
    IEnumerator FashionCloths()
    {
        PRIVORAGetSecretaryFashionClothWrapper wrapper = new PRIVORAGetSecretaryFashionClothWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops here: neither jersey source is loaded and no model
        // is shown.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();

        NormalAssistantJersey.loadInfo();
        FashionAssistantJersey.loadInfo();
        SetAssistantJersey3DObj();
    }

    public void SetAssistantJersey3DObj()
    {
        // State 1 with no fashion jersey falls back to the normal jersey, so selectAssistantJersey
        // is never left unset.
        if (DFCGM.current.PRIVORAPlayerClub.clothesState == 1 && FashionAssistantJersey.assistantJersey!=null)
        {
            selectAssistantJersey = FashionAssistantJersey.assistantJersey;
        }
        else
        {
            selectAssistantJersey = NormalAssistantJersey.assistantJersey;
        }
        setCurrent3DObj(selectAssistantJersey);
    }
    private void setCurrent3DObj(PRIVORAAssistantJerseyFashion assistantJersey)
    {
        // A new pool object is fetched only when the model id changes; the same model with another
        // outfit reuses real3DBallerObj_ and only gets changeCloth.
        if (assistantJersey.model != model)
        {
            string path = "Prefabs/PRIVORADressingGirl/" + assistantJersey.modelName;
            string name = assistantJersey.modelName+"(Clone)";
            real3DBallerObj_ = DFCGM.current.DFCobjectPool.pop(name, path, baller3D_.transform);
            // Layers are not inherited, so the root and every descendant are set to "3D" one by
            // one.
            real3DBallerObj_.layer = LayerMask.NameToLayer("3D");
            foreach (var trans in real3DBallerObj_.GetComponentsInChildren<Transform>())
            {
                trans.gameObject.layer = LayerMask.NameToLayer("3D");
            }
            model = assistantJersey.model;
        }

        if (real3DBallerObj_ != null)
        {
            real3DBallerObj_.GetComponent<DFCgirlClothChose>().changeCloth(assistantJersey, 0);
        }

        // The old object goes back to the pool under its own name only when it differs from the
        // new one; pushing an object still in use would hand it out twice.
        if (current3DObj_ != real3DBallerObj_)
        {
            if (current3DObj_ != null)
            {
                DFCGM.current.DFCobjectPool.push(current3DObj_.name, current3DObj_);
            }

            current3DObj_ = real3DBallerObj_;
        }

    }
    private void closeClick()
    {
        // The girl's position is reset to Left before the panel closes.
        DFCGM.current.PRIVORAPlayerClub.girlPosion = PRIVORAAssistantMemoPosition.Left;
        UIDFCExtend.PRIVORAClose(transform);
    }

    private void normalShowClick()
    {
        // The normal button only acts while fashion is showing (state 1); in state 0 it does
        // nothing.
        if (DFCGM.current.PRIVORAPlayerClub.clothesState == 1)
        {
            StartCoroutine(ClubClothState());
        }
    }
    private void fashionShowClick()
    {
        // In state 0 with no fashion jersey, a message is shown and no request is sent.
        if (DFCGM.current.PRIVORAPlayerClub.clothesState == 0 && FashionAssistantJersey.assistantJersey == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您还没有时装！"));
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.clothesState == 0)
        {
            StartCoroutine(ClubClothState());
        }
    }
    /// <summary>
    /// Lets only one state request run at a time. It is set back to true on both the failure and
    /// the success path, so a server error does not lock the buttons.
    /// </summary>
    private bool canClick = true;
    IEnumerator ClubClothState()
    {
        if (canClick == false)
            yield break;
        canClick = false;

        // Flips the state: 0 becomes 1 and any other value becomes 0. For example, state 1 sends
        // 0.
        var state = DFCGM.current.PRIVORAPlayerClub.clothesState==0 ? 1:0;
        var clubClothStateWrapper = new PRIVORAClubClothStateWrapper();
        clubClothStateWrapper.clothesState = state;
        yield return StartCoroutine(clubClothStateWrapper.sync());
        if (clubClothStateWrapper.hasServerError)
        {
            canClick = true;
            yield break;
        }
        clubClothStateWrapper.syncToMemory();
        // The club stores the state the wrapper holds after syncToMemory, not the local variable,
        // and only then is the model rebuilt.
        DFCGM.current.PRIVORAPlayerClub.clothesState = clubClothStateWrapper.clothesState;
        SetAssistantJersey3DObj();
        canClick = true;
    }
}
