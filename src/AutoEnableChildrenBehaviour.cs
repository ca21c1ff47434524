/*
 * Each frame, hides or restores a range of children depending on whether the last child carries a
 * T component, and acts only when that state changes.
 */
using UnityEngine;

		public class AutoEnableChildrenBehaviour<T> : CCMaskBehaviour where T : Component {

				protected int disabledStart = 1;
				private bool enabled_ = true;

				protected virtual void Update () {
						if(transform.GetChild(transform.childCount - 1).GetComponent<T>() == null)
						{
								if (enabled_)
								{
										// Children with a MoneyController stay visible. When T
										// returns, the child named SwitthButton is left to its
										// SwitchLevel checkEnable call instead of being shown
										// directly.
										for(int i = disabledStart; i < transform.childCount - 1; ++i)
										if(transform.GetChild(i).GetComponent<MoneyController>() == null)
										transform.GetChild(i).gameObject.SetActive (false);
										enabled_ = false;
								}
						} else {
								if (!enabled_) {
										for(int i = disabledStart; i < transform.childCount; ++i){
												if(transform.GetChild(i).gameObject.name == "SwitthButton"){
														transform.GetChild(i).GetComponent<SwitchLevel>().checkEnable();
												}
												else
												transform.GetChild (i).gameObject.SetActive (true);
										}
										enabled_ = true;
								}
						}
				}
		}
