/*
 * A card pop-up that shows a player's name on the panel of that player's team. loadData writes the
 * name into both text fields and then turns on the panel of the player's side. With a null player
 * nothing changes. autoClose starts a coroutine that destroys the object after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;



public class PRIVORAYellowCardSecond : MonoBehaviour
{
    public Text teamAcardText; //主队飞出黄牌的名字
    public Text teamBcardText; //客队飞出黄牌的名字

    public GameObject TeamAObj; //主队牌所在的Object
    public GameObject TeamBObj; //客队牌所在Object
    public void loadData(PRIVORABaller baller)
    {

        if (teamAcardText != null && baller != null)
            teamAcardText.text = baller.data.name;
        if (teamBcardText != null && baller != null)
            teamBcardText.text = baller.data.name;
        // If the player belongs to neither team, both panels are left as they were.
        if (baller != null)
        {//谁的发言谁展示
            if (baller.team == PRIVORACoreGameManager.current.teamA)
            {
                TeamAObj.SetActive(true);
                TeamBObj.SetActive(false);
            }
            if (baller.team == PRIVORACoreGameManager.current.teamB)
            {
                TeamBObj.SetActive(true);
                TeamAObj.SetActive(false);
            }
        }
    }

    public void autoClose() {
        StartCoroutine(closeSelf());
    }


    //3s后删除对象
    public IEnumerator closeSelf()
    {
        // WaitForSeconds uses scaled time, so a time scale of zero holds the pop-up open.
        yield return new WaitForSeconds(3.0f);
        DestroyImmediate(this.gameObject);
    }
}
