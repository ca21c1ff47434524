/*
 * Guide step 619 loads all GuideState records in Start and shows the matching record's context and
 * name in any linked text fields. Update closes the view once needGuide(619) returns true.
 */
using UnityEngine;

using System.Linq;
using UnityEngine.UI;

public class GuideStep6_19 : GuideStepEvents
{
    private int guideId = 619;
    private GuideState[] guideStates_;

    [SerializeField]
    protected UnityEngine.UI.Text context_;

	[SerializeField]
	protected UnityEngine.UI.Text name_;

    // Use this for initialization
    void Awake()
    {
    }

	// Use this for initialization
	void Start()
	{
		guideStates_ = CCEntityFactory.createBySource<GuideState>();
		// If no record has id 619, tmpState is null and reading it throws when a field is linked.
		GuideState tmpState = guideStates_.Where(a => a.id == guideId).FirstOrDefault();

		if (context_ != null)
			context_.text = tmpState.context;

		if (name_ != null)
			name_.text = tmpState.name;
	}

    // Update is called once per frame
    void Update()
    {
        //小弹窗
        if (GM.current.playerClub.needGuide(619))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
