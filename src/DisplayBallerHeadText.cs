/*
 * Builds a floating name label for every player on both teams and moves each label above its
 * player's head every frame. Start waits until team A has players, creates a BallerName prefab
 * instance per non-null player, colors it by side, and adds the labels to
 * CoreGameManager.nameList_. LateUpdate decides which labels to show, converts each head position
 * to the canvas and clamps off-screen players to the screen edges. ballerList_ and nameList_ are
 * read by the same index, so they must stay the same length and order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DisplayBallerHeadText : MonoBehaviour {
	/// <summary>
	/// One label per non-null player, in the same order as ballerList_ once Start has removed the
	/// nulls.
	/// </summary>
	private List<BallerName> nameList_ = new List<BallerName>();
	/// <summary>
	/// Team A players followed by team B players; null until Start runs.
	/// </summary>
	private List<Baller> ballerList_;
    /// <summary>
    /// Without "runasclient", team A gets color and team B gets opColor; in "runasclient" the two
    /// are swapped.
    /// </summary>
    public Color color = Color.white;
    public Color opColor = Color.white;

	public BallerName ballername_A;
	public BallerName ballername_B;

	private IEnumerator Start () {
		// Only team A's count is checked; team B's array is read in the same frame.
		while(CoreGameManager.current.teamA.ballers.Length == 0){ yield return new WaitForEndOfFrame(); }
		GameObject nameObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/BallerName") ;


		ballerList_ = new List<Baller> ();
		ballerList_.AddRange (CoreGameManager.current.teamA.ballers);
		ballerList_.AddRange (CoreGameManager.current.teamB.ballers);
		// Null entries get no label and are removed after the loop, so indices here line up with
		// nameList_.
		for (int i = 0, max = ballerList_.Count; i < max; ++i) {

			Baller baller = ballerList_ [i];

			if ( baller ) {
				GameObject nameObjIns = Object.Instantiate (nameObj);
				nameObjIns.name = baller.name;
				nameObjIns.transform.SetParent (transform, false);
				BallerName name = nameObjIns.GetComponentInChildren<BallerName>();

                // Indices above 10 are colored as team B. With 11 players per team, indices 0 to
                // 10 are team A and 11 to 21 are team B.
                if (i > 10)
				{
                    if (GM.current.playerClub.pvpState != "runasclient")
                    {
                        name.setNameTextColor(opColor);
                    }
                    else
                    {
                        name.setNameTextColor(color);
                    }
                        
				}                
                else
                {
                    if (GM.current.playerClub.pvpState != "runasclient")
                    {
                        name.setNameTextColor(color);
                    }
                    else
                    {
                        name.setNameTextColor(opColor);
                    }
                        
                }

				name.setNameText (baller.data.name, baller.team == CoreGameManager.current.teamA);
				name.setSlideValue (1, baller.team == CoreGameManager.current.teamA);
				name.setBallerStar (baller);
				name.setStateBuff();
				nameList_.Add( name );
			}
		}		
		// Dropping nulls after the loop makes ballerList_ match nameList_ entry for entry. For
		// example, [p0, null, p2] yields labels for p0 and p2 and the list [p0, p2].
		ballerList_.RemoveAll (b => !b);
		CoreGameManager.current.nameList_.AddRange(nameList_);
	}

	// Update is called once per frame
	void LateUpdate () {
		// lastHoldingBaller must be set because the visibility rules below read its theOtherTeam.
		if( !CoreGameManager.current.switchCameras ) return;
		if(CoreGameManager.current.lastHoldingBaller == null)return;
		if (CoreGameManager.current.notNormalGame())
		{
			for (int i = 0, max = nameList_.Count; i < max; ++i)
			{
				BallerName name = nameList_[i];
				if (name.gameObject.activeSelf)
				{
					name.gameObject.SetActive(false);
				}
			}
			return;
		}
		// If Start has not finished, nameList_ is still empty, so the loop never touches the null
		// ballerList_.
		for (int i = 0, max = nameList_.Count; i < max; ++i) {
			Baller baller = ballerList_[i];
			BallerName name = nameList_[i];

			// Under cameras "F" and "3DCamera", every label is hidden.
			if ( baller != null && baller.gameObject.activeSelf && 
				CoreGameManager.current.switchCameras.current.name != "F" &&
				CoreGameManager.current.switchCameras.current.name != "3DCamera") {

				bool isVisible = false;
				// Under the three close-up cameras, only the ball holder is labelled. Under other
				// cameras, the holder is labelled, plus the chasing defender if there is one,
				// otherwise the last defender of the holder's opposing team, plus any goalkeeper.
				if(CoreGameManager.current.switchCameras.current.name == "BreakthrowSkillCamera(Clone)" || CoreGameManager.current.switchCameras.current.name == "ShootCamera(Clone)" || CoreGameManager.current.switchCameras.current.name == "ShootGoalCenterCamera(Clone)")
                {
                    if (baller == CoreGameManager.current.lastHoldingBaller)
                        isVisible = true;
                }
                else
                {
                    if (baller == CoreGameManager.current.lastHoldingBaller || (CoreGameManager.current.defenseChasingBaller == null && baller.team == CoreGameManager.current.lastHoldingBaller.theOtherTeam && baller == baller.team.lastDefinder) || (CoreGameManager.current.defenseChasingBaller != null && baller == CoreGameManager.current.defenseChasingBaller))
                        isVisible = true;
                    if (baller.formationPosInfo.cardPosition == CardPostion.GK)
                        isVisible = true;                    
                }

				if (isVisible) {
					if( !name.gameObject.activeSelf) {
                        //滑动摇杆结束换边时判断该球员是否仍需显示头顶文本
                        if (CoreGameManager.current.isJoystickChangeOnDrag && CoreGameManager.current.joystickChangingBaller == baller && GM.current.playerClub.pvpState != "runasclient")
                        {
                            if (name.gameObject.activeSelf)
                            {
                                name.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (!name.gameObject.activeSelf && !baller.needHideHeadText)
                            {
                                name.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (name.gameObject.activeSelf && baller.needHideHeadText)
                                {
                                    name.gameObject.SetActive(false);
                                }
                            }
                        }
					}
				} else {
					if( name.gameObject.activeSelf ) {
						name.gameObject.SetActive( false );
					}
					continue;
				}
				// In "loseserver" and "runasclient", setSlideValue is called a second time with
				// the team B test as the flag.
				name.setSlideValue (baller.hpProgress, baller.team == CoreGameManager.current.teamA);
                if (GM.current.playerClub.pvpState == "loseserver" || GM.current.playerClub.pvpState == "runasclient") {
                    name.setSlideValue (baller.hpProgress, baller.team == CoreGameManager.current.teamB);
                }
				name.baller = baller;
				if (name.gameObject.activeSelf) {
					name.checkYellowCard ();
					name.checkTips ();
				}
                // The label anchor sits 0.55 units above the head transform.
                Vector3 headPos = CoreGameManager.current.convertToCanvasPosition (baller.headTranform.position + Vector3.up * 0.55f);

					// For off-screen players, x is kept 40 pixels inside the screen edges and z is
					// kept 20 pixels inside the top and bottom. For example, with a width of 1080,
					// an x of 1200 becomes 1040.
					if (baller.isInCameraRange () == false) {
						// x 
						if (headPos.x > Screen.width - 40) {
							headPos.x = Screen.width - 40f;
						} else if (headPos.x < 40) {
							headPos.x = 40;
						}

						// y
						if (headPos.z > Screen.height - 20) {
							headPos.z = Screen.height - 20;
						} else if (headPos.z < 20) {
							headPos.z = 20;
						}
					}
                Vector3 pos = CMM.current.ui.getWoldPosFromScreen(headPos, name.rectTrans);
				// A squared distance below 4 means the target is within 2 units; the label then
				// moves only halfway, which smooths small jitter, while larger jumps snap straight
				// to the target.
				if ((pos - name.transform.parent.transform.position).sqrMagnitude < 4) {
					pos = Vector3.Slerp (name.transform.parent.transform.position, pos, 0.5f);
				}
                name.transform.parent.transform.position = pos;

				    // The label shows only when the player and its parent and grandparent objects
				    // are all active; otherwise it is hidden.
				    if (baller.gameObject.activeSelf && baller.transform.parent.gameObject.activeSelf && baller.transform.parent.parent.gameObject.activeSelf) {
                        if (CoreGameManager.current.isJoystickChangeOnDrag && CoreGameManager.current.joystickChangingBaller == baller && GM.current.playerClub.pvpState != "runasclient")
                        {
                            if (name.gameObject.activeSelf)
                            {
                                name.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (!name.gameObject.activeSelf && !baller.needHideHeadText)
                            {
                                name.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (name.gameObject.activeSelf && baller.needHideHeadText)
                                {
                                    name.gameObject.SetActive(false);
                                }
                            }
                        }                                
					} else {
                        if (name.gameObject.activeSelf) {						
						    name.gameObject.SetActive (false);													
					    }
				    }

			} else {
				if( name.gameObject.activeSelf ) {
					name.gameObject.SetActive( false );
				}
			}
		}
	}
}
