/*
 * Plays a scripted shot on the login screen: the shooter and its shadow start at once, then the
 * ball, its shadow and texiao half a second later, and the keeper's save after another 0.9
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoginBallController : MonoBehaviour {
    [SerializeField] protected Animator player;
    [SerializeField] protected Animator keeper;
    [SerializeField] protected Animator ball;
    [SerializeField] protected GameObject texiao;
    [SerializeField] protected Animator playerShadow_;
    [SerializeField] protected Animator ballShadow_;

    // Use this for initialization
    void Start () {
        texiao.SetActive(false);
	}
    public void PlayAnimation()
    {
        player.Play("shoot");
        playerShadow_.Play("cluoShadowShemen");
        StartCoroutine(playerBallAnim());
    }
    IEnumerator playerBallAnim()
    {
        yield return new WaitForSeconds(0.5f);
        ball.Play("ball_anim");
        ballShadow_.Play("ballShadow_anim");
        texiao.SetActive(true);
        yield return new WaitForSeconds(0.9f);
        // The keeper starts 1.4 s after PlayAnimation (0.5 + 0.9).
        keeper.Play("save");
    }
}
