/*
 * A tenth of a second after start, marks this object's Baller as the match's last ball holder.
 */
using UnityEngine;

public class SetLastHoldingBaller : MonoBehaviour{

	void Start () {
		Invoke("exe", 0.1f);
	}
	
	void exe () {
		CoreGameManager.current.lastHoldingBaller = GetComponent<Baller>();
	}
}
