/*
 * Runs a star-award popup. loadData sets the title, shows either the confirm or the cancel button,
 * and adds one accessory row per award item, saving the row positions of money, diamond and energy
 * items. On confirm the award is taken first. Each saved effect then flies from its row to the
 * matching bar icon in turn: money, then diamond, then energy. Last, a CommonConfirmBoard opens
 * with the same item group and this board is destroyed at once. Cancel only closes the board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using DG.Tweening;

public class StarAwardBoard : MonoBehaviour {
	[SerializeField]
	protected Text titleText_;

	[SerializeField]
	protected Button confirmButton_;

	[SerializeField]
	protected Button cancelButton_;

	[SerializeField]
	protected RectTransform accessoryContentTrans_;

	private CareerBigAwardItem awardItem_;

	private ItemGroup itemGroup_;

	private ZuanshiFx zuanshiFx_;

	private TiLiFx tiliFx_;

	private JinBiFx jinbiFx_;

	/// <summary>
	/// Start positions of the money, diamond and energy effects at indexes 0, 1 and 2, filled by
	/// loadData from the matching accessory rows.
	/// </summary>
	Vector3[] position = new Vector3[3];

	/// <summary>
	/// Flags at the same indexes that tell onConfirmClick which effects to play; a type with no
	/// item stays false and is skipped.
	/// </summary>
	bool[] isFx = new bool[3];

	void Awake () {
		confirmButton_.onClick.AddListener (confirmClick);
		cancelButton_.onClick.AddListener (cancelClick);
	}

	/// <summary>
	/// Run this as a coroutine before confirm can be clicked, since onConfirmClick reads awardItem_
	/// and itemGroup_; rows load one at a time, each waiting for its own loadData.
	/// </summary>
	public IEnumerator loadData(ItemGroup itemGroup, bool canGet, int needStar, int starGot, CareerBigAwardItem awardItem){
		itemGroup_ = itemGroup;
		awardItem_ = awardItem;

		titleText_.text = string.Format (l.localize ("在当前大关获得超过{0}（含）星时，即可获得奖励！"), needStar);
		if (canGet) {
			confirmButton_.gameObject.SetActive (true);
			cancelButton_.gameObject.SetActive (false);
		} else {
			confirmButton_.gameObject.SetActive (false);
			cancelButton_.gameObject.SetActive (true);
		}

		for (int i = 0, l = itemGroup.groupItems.Length; i < l; ++i) {
			ItemGroupItem item = itemGroup.groupItems [i];
			CommonConfirmAccessory itemObj = CMM.current.ui.show<CommonConfirmAccessory> (accessoryContentTrans_);
			// Other item types get a row but no flying effect; if two items share a type, the
			// later row's position overwrites the earlier one.
			switch (item.type) {
			case ClassType.Money :
				position [0] = itemObj.loadFxPodition ();
				isFx [0] = true;
				break;
			case ClassType.Diamond :
				position [1] = itemObj.loadFxPodition ();
				isFx [1] = true;
				break;
			case ClassType.Energy :
				position [2] = itemObj.loadFxPodition ();
				isFx [2] = true;
				break;
			}
			yield return StartCoroutine (itemObj.loadData (item));
		}
	}

	void cancelClick(){
		// Closing skips takeAward, so nothing is granted on this path.
		UIExtend.CCClose (transform);
	}

	void confirmClick(){
		// The coroutine runs on this MonoBehaviour, so it stops if the board is destroyed before
		// it finishes.
		StartCoroutine (onConfirmClick ());
	}

	protected IEnumerator onConfirmClick(){
		awardItem_.takeAward ();
		if (isFx [0]) {
			CMM.current.playSoundEffectBackup2 ("Audio/getMoney");
			jinbiFx_ = CMM.current.ui.show<JinBiFx> (transform);
			jinbiFx_.gameObject.transform.localPosition = position [0];
			float timeDuration = 1.0f;
			Vector3 startPos = jinbiFx_.transform.position;
			Transform moneyPosTrans = GameObject.Find ("MoneyBar").transform.Find ("Icon");
			if (moneyPosTrans != null) {
				Vector3 four = moneyPosTrans.transform.position;
				Vector3 posArr = four - startPos;
				float distance = Vector3.Distance (startPos, four);
				// Duration is distance / 30 with a 0.08 floor: a distance of 6 gives 0.2; a
				// distance of 1.5 gives 0.05, which is raised to 0.08.
				float speed = 1 / 30.0f;
				timeDuration = speed * distance;
				timeDuration = Mathf.Max (0.08f, timeDuration);
				float tmpTime = 0;
				// Linear move from start toward the icon, advanced by GM's deltaTime after each
				// fixed-update wait; the loop exits once tmpTime passes the duration, so the last
				// step can stop just short of the icon.
				while (tmpTime <= timeDuration) {
					float x = posArr.x * tmpTime / timeDuration;
					float y = posArr.y * tmpTime / timeDuration;
					float z = tmpTime / timeDuration * posArr.z;
					jinbiFx_.transform.position = startPos + new Vector3 (x, y, z);
					yield return new WaitForFixedUpdate ();
					tmpTime += GM.current.deltaTime;
				}
				Destroy (jinbiFx_.gameObject);
				posArr = new Vector3 ();
			}
			startPos = new Vector3 ();
		}

		// Same flight as the money effect, aimed at the DiamondBar icon.
		if (isFx [1]) {
			CMM.current.playSoundEffectBackup2 ("Audio/getDiamond");
			zuanshiFx_ = CMM.current.ui.show<ZuanshiFx> (transform);
			zuanshiFx_.gameObject.transform.localPosition = position [1];
			float timeDuration = 1.0f;
			Vector3 startPos = zuanshiFx_.transform.position;

			Transform moneyPosTrans = GameObject.Find ("DiamondBar").transform.Find ("Icon");
			if(moneyPosTrans != null) {
				Vector3 four = moneyPosTrans.transform.position;
				Vector3 posArr = four - startPos;
				float distance = Vector3.Distance (startPos, four);
				float speed = 1 / 30.0f;
				timeDuration = speed * distance;
				timeDuration = Mathf.Max (0.08f, timeDuration);
				float tmpTime = 0;
				while (tmpTime <= timeDuration) {
					float x = tmpTime * posArr.x / timeDuration;
					float y = tmpTime * posArr.y / timeDuration;
					float z = tmpTime * posArr.z / timeDuration;
					zuanshiFx_.transform.position = startPos + new Vector3 (x, y, z);

					yield return new WaitForFixedUpdate ();
					tmpTime += GM.current.deltaTime;
				}
				Destroy (zuanshiFx_.gameObject);
				posArr = new Vector3 ();
			}
			startPos = new Vector3 ();
		}

		// Same flight again, aimed at the EnergyBar icon.
		if (isFx [2]) {
			CMM.current.playSoundEffectBackup2 ("Audio/getEnergy");
			tiliFx_ = CMM.current.ui.show<TiLiFx> (transform);
			tiliFx_.gameObject.transform.localPosition = position [2];
			float timeDuration = 1.0f;
			Vector3 startPos = tiliFx_.transform.position;

			Transform moneyPosTrans = GameObject.Find ("EnergyBar").transform.Find ("Icon");
			if (moneyPosTrans != null) {
				Vector3 four = moneyPosTrans.transform.position;
				Vector3 posArr = four - startPos;
				float distance = Vector3.Distance (startPos, four);
				float speed = 1 / 30.0f;
				timeDuration = speed * distance;
				timeDuration = Mathf.Max (0.08f, timeDuration);
				float tmpTime = 0;
				while (tmpTime <= timeDuration) {
					float x = tmpTime * posArr.x / timeDuration;
					float y = tmpTime * posArr.y / timeDuration;
					float z = tmpTime * posArr.z / timeDuration;
					tiliFx_.transform.position = startPos + new Vector3 (x, y, z);
					yield return new WaitForFixedUpdate ();
					tmpTime += GM.current.deltaTime;
				}
				Destroy (tiliFx_.gameObject);
				posArr = new Vector3 ();
			}
			startPos = new Vector3 ();
		}

		// The summary board gets the whole item group, including items that had no flying effect.
		CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
		board.StartCoroutine( board.loadData (itemGroup_));
		// Removes this board along with any effect objects still parented to it.
		DestroyImmediate (transform.gameObject);
	}
}
