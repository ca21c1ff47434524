/*
 * Overlay for guide 104. Start fills the optional name and context labels from the GuideState row
 * with that id. On the first frame in which needGuide(104) is true, Update reports a task id and
 * closes the overlay.
 */
using System.Diagnostics;
using System.Linq;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第一次新手引导传球
/// </summary>
public class GuideStep1_4 : GuideStepEvents {


	private int guideId = 104;

	[SerializeField]
	protected Text context_;
	[SerializeField]
	protected Text name_;

	void Awake() {
	}

	void Start() {
		// A GuideState row with id 104 must exist, because FirstOrDefault returns null when there
		// is none.
		var state = CCEntityFactory.createBySource<GuideState> ().FirstOrDefault (a => a.id == guideId);

		if (context_ != null) {
			context_.text = state.context;
		}

		if (name_ != null) {
			name_.text = state.name;
		}
	}

	void Update() {
		if (GM.current.playerClub.needGuide (guideId)) {
			GM.current.SendGuideTaskId("完成第一次新手引导传球");
			UIExtend.CCClose (transform, true);
		}
	}

}
