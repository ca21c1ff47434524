/*
 * Keeps exactly the indexed child toggle on and reports which toggle is on. Awake replaces the
 * serialized array with all child toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORAToggleGroupController : MonoBehaviour
{
	[SerializeField] Toggle[] toggles_;
	void Awake ()
	{
		toggles_ = GetComponentsInChildren<Toggle> ();
	}

	public void reFresh(int index, int id = 0)
	{		
		// An index equal to the count matches no toggle, so every toggle is switched off. Other
		// out-of-range values do nothing.
		if (index >= 0 && index <= toggles_.Length) {
			for (int i = 0, iMax = toggles_.Length; i < iMax; i++) {
                if (i == index)
                {
                    if (!toggles_[i].isOn)
                        toggles_[i].isOn = true;
                }
                else
                {
                    if (toggles_[i].isOn)
                        toggles_[i].isOn = false;
                }
			}
		}		
	}
	
	public int GetToggleIndex()
	{
		for (int i = 0, iMax = toggles_.Length; i < iMax; i++) {
			if(toggles_[i].isOn)
				return i;
		}
		
		// Returns 0 when no toggle is on, which looks the same as the first toggle being on.
		return 0;
	}
}
