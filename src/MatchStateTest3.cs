/*
 * Auto-play test loop: Start begins the first half if the match is unstarted, waits for Normal
 * play and switches to AutoPlay. From then on, Update checks every frame. Whenever the match is
 * Normal with no reset pending, a coroutine waits half a second, stops the ball and returns all
 * Ballers under the parent to formation. It then places the ball to one side of the field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchStateTest3 : MonoBehaviour
{
    // Use this for initialization
    private IEnumerator Start()
    {
        if (CoreGameManager.current.timeState == MatchTimeState.Unstarted)
        {
            CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
        }
        while (CoreGameManager.current.matchState != MatchState.Normal)
        {
            yield return new WaitForEndOfFrame();

        }
        CoreGameManager.current.playMode = PlayMode.AutoPlay;
    }

    private bool setNow = false;

    private void Update()
    {
        afterGoal();
    }
    private void afterGoal()
    {
        // Only Normal state with no pending reset starts a reset, so while the match stays Normal
        // a new one begins about every half second.
        if (setNow || CoreGameManager.current.matchState != MatchState.Normal)
        {
            return;
        }
        setNow = true;
        StartCoroutine(reset());
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.5f);

        CoreGameManager.current.football.setColliderEnabled(true);
        CoreGameManager.current.football.StopRigibodyMove();
        var baller = transform.parent.GetComponentsInChildren<Baller>();
        foreach (var item in baller)
        {
            item.GetComponent<Rigidbody>().MovePosition(item.formationPosition);
        }

        var position = CoreGameManager.current.createRandomPositionAtStadium();
        position.x = GM.current.field.Width * 0.6f * CCMath.RandaomMinus1_1();
        position = new Vector3(GM.current.field.Width * 0.6f, 0, 0);
        CoreGameManager.current.football.transform.position = position;
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamB.ballers[0];
        setNow = false;
    }
}
