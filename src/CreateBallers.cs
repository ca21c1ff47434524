/*
 * While matchState is Normal, every frame spawns a TestBaller prefab at the origin and passes it
 * to changeModel with the jersey 1 team data built in Start.
 */
using UnityEngine;

public class CreateBallers : MonoBehaviour {
    GameObject prefabBaller_;

    TeamData td_;



    // Use this for initialization
    void Start () {
        prefabBaller_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/TestBaller");
        td_ = new TeamData();
        td_.jerseyId = 1;
    }

    // Update is called once per frame
    void Update() {

        // Any other match state spawns nothing.
        if (CoreGameManager.current.matchState != MatchState.Normal)
            return;
        GameObject baller = GameObject.Instantiate(prefabBaller_, Vector3.zero, Quaternion.identity) as GameObject;
        GM.current.changeModel(baller, 1, td_, 1, true, true);
    }
}
