using UnityEngine;

public class TurnToAtOnceTest : MonoBehaviour
{
    public bool turnAtOnce;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // One-shot trigger set from the Inspector; it is cleared right after use so the ball moves
        // once per tick.
        if(turnAtOnce){
            CoreGameManager.current.football.transform.position = CoreGameManager.current.createRandomPositionAtStadium();
        	// The ball has to be moved before this call so the player turns to its new position.
        	GetComponent<Baller>().TurnToAtOnce(CoreGameManager.current.football.transform.position);
        	turnAtOnce = false;
        }
    }
}
