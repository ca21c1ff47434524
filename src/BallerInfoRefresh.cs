/*
 * Waits for the player club to exist, then sorts its cards: lineup first, then bench, then ability
 * descending, then id. It scans the cards one per frame for anything the player could still act
 * on, and clears the global all-ballers-finished flag when it finds one. It closes the parent when
 * the scan ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class BallerInfoRefresh : CCCloseSelfBase{

		private bool hasArmor_;
		private Card soulStoneCard_;
		private Card[] soulStoneCards_;


		protected override void RefreshData(){
				StartCoroutine (RefreshBallerInfo ());
		}

		private IEnumerator RefreshBallerInfo(){

				while (GM.current.playerClub == null)
						yield return new WaitForEndOfFrame ();
				GM.current.playerClub.invokeEventListeners ();
				Card[] ballerCards = GM.current.playerClub.cards.OrderByDescending (a => a.isLineup).ThenByDescending (a => a.isBench).ThenByDescending (a => a.newAbilityValue).ThenBy (a => a.id).ToArray ();
				Card[] soulStoneCards =  GM.current.playerClub.getCacheSoulStoneCard ();
				StartCoroutine (reload (ballerCards, soulStoneCards));
		}


		/// <summary>
		/// Starts with the flag set to true. It clears the flag on the first soul stone card marked
		/// for recruit, or on a card that has unworn armor, gear it could wear or compose, a
		/// possible step-up, enough soul stones for its next star, or a fetter level-up.
		/// </summary>
		protected IEnumerator reload(Card[] cards,Card[] soulStoneCards){
				CCGlobalVariable.isFinishAllBallers_ = true;
				for (int j = 0, jmax = soulStoneCards.Length; j < jmax; ++j){
						if (soulStoneCards[j].isRecruit == true) {
								CCGlobalVariable.isFinishAllBallers_ = false;
								break;
						}
				}
				for (int i = 0, imax = cards.Length; i < imax; ++i) {
						yield return new WaitForEndOfFrame ();

						BagCardUIWrapper bagCard = new BagCardUIWrapper (cards, i);
						if (bagCard.bagCard.star > 0 && bagCard.bagCard.isHasArmorNoWear ()) {
								CCGlobalVariable.isFinishAllBallers_ = false;
								break;
						}

						// Six armor slots are checked by index. A break in this loop ends only the
						// slot scan, so the fetter check and later cards still run.
						for (int j = 0; j < 6; j++) {
								hasArmor_ = GM.current.playerClub.exist (ClassType.Armor, cards [i].armors [j].id);
								if (cards [i].level >= cards [i].armors [j].limitLevel && !cards [i].isWearing (cards [i].armors [j], j + 1)) {
										if (hasArmor_) {
												if (cards [i].star > 0) {
														CCGlobalVariable.isFinishAllBallers_ = false;
														break;
												}
										} else {
												// For armor that is not owned, a leaf composition
												// tree counts if any of the item is owned; otherwise
												// all of its parts must be composable.
												ItemComTree comTree = cards [i].armors [j].getComTree ();
												if (comTree.children == null) {
														if (comTree.getOwnItemNumber () > 0) {
																CCGlobalVariable.isFinishAllBallers_ = false;
																break;
														}
												} else {
														if (comTree.canBeComposedAll ()) {
																CCGlobalVariable.isFinishAllBallers_ = false;
																break;
														}
												}
										}
								}
								if (cards [i].canStepUp ()) {
										CCGlobalVariable.isFinishAllBallers_ = false;
										break;
								}
								// Below five stars, the owned soul stone count for this card is
								// compared with the requirement in the evolution row that matches
								// its displayed ability and current star.
								if (cards [i].star < 5) {
										Item item = GM.current.playerClub.items.FirstOrDefault (a => a.type == ClassType.CardSoulStone && a.id == cards [i].id);
										int count = (item == null) ? 0 : item.number;
										int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility (cards [i], false);
										int soulStoneCount = CCEntityFactory.createBySource<CardStarEvolution> ().Where (a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault (a => a.starLevel == cards [i].star).soulStoneCount;
										if (count >= soulStoneCount) {
												CCGlobalVariable.isFinishAllBallers_ = false;
												break;
										}
								}
						}
						if(bagCard.bagCard.canLevelUpFetter()) {
								CCGlobalVariable.isFinishAllBallers_ = false;
								break;
						}
				}
				UIExtend.CCClose (parent_, true);
		}

}
