/*
 * Base for the jersey selector panels. It holds the shared UI references and the current selection
 * index, wires the two buttons to virtual handlers that subclasses override, and plays a short
 * effect after a switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AssistantJerseyReplacement : MonoBehaviour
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

    protected AssistantJersey[] assistantJerseys;
    public AssistantJersey assistantJersey;
    
	protected DressingRoomGrilBoard dressingRoomGrilBoard_;
    /// <summary>
    /// Position of the shown item in the club's owned list; subclasses set it in loadInfo and move
    /// it on clicks.
    /// </summary>
    protected int tmpIdUseForBadge_;

    void Start()
    {
        // Subclasses null-check this before calling ShowAbillity.
        dressingRoomGrilBoard_ = UIExtend.CCFindInParents<DressingRoomGrilBoard>(this);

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
    /// Shows menoFx_ for 0.45 seconds and then hides it.
    /// </summary>
    public IEnumerator menoAnimator()
    {
        menoFx_.SetActive(true);

        yield return new WaitForSeconds(0.45f);

        menoFx_.SetActive(false);
    }
}
