/*
 * Base panel for switching assistant outfits: it holds the shared UI references, outfit list and
 * selected index, and wires the forward and back buttons to virtual handlers that a subclass
 * overrides.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAAssistantJerseyReplacement : MonoBehaviour
{
    [SerializeField]
    protected GameObject menoFx_;
    [SerializeField]
    protected Button goForwardButton_;
    [SerializeField]
    protected Button goBackButton_;
    [SerializeField]
    protected Image clothLogoIcon_;
    [SerializeField]
    protected Text clothLogoText_;
    [SerializeField]
    protected Text numberText_;
    [SerializeField]
    protected Text memoText_;
    [SerializeField]
    protected GameObject group_;
    [SerializeField]
    protected GameObject tip_;

    protected PRIVORAAssistantJerseyFashion[] assistantJerseys;


    public PRIVORAAssistantJerseyFashion assistantJersey;

    protected PRIVORADressingRoomGrilBoard dressingRoomGrilBoard_;
    /// <summary>
    /// Zero-based index into the owned outfit list, shared with subclasses.
    /// </summary>
    protected int tmpIdUseForBadge_;

    private void Awake()
    {

        if (CMM.current.getDebugState())
            clothLogoText_.gameObject.SetActive(false);
    }

    private void Start()
    {
        // Looked up once; may stay null, so subclasses check it before use.
        dressingRoomGrilBoard_ = this.PRIVORAFindInParents<PRIVORADressingRoomGrilBoard>();
        goForwardButton_.onClick.AddListener(goForwardClick);

        goBackButton_.onClick.AddListener(goBackClick);
    }

    public virtual void loadInfo()
    {

    }

    public virtual void goForwardClick()
    {

    }

    public virtual void goBackClick()
    {
    }

    /// <summary>
    /// Shows the effect object for 0.45 seconds; run as a coroutine after each switch.
    /// </summary>
    public IEnumerator menoAnimator()
    {
        menoFx_.SetActive(true);
        yield return new WaitForSeconds(.45f);
        menoFx_.SetActive(false);

    }

}
