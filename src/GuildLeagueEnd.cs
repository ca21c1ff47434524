/*
 * Shows the league result. winIndex 1 shows our win and the other side's loss, 0 shows the
 * reverse, and any other value hides all four images.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GuildLeagueEnd : MonoBehaviour
{
    [SerializeField]
    protected Image MyWin_;
    [SerializeField]
    protected Image MyFail_;
    [SerializeField]
    protected Image OtherWin_;
    [SerializeField]
    protected Image OtherFail_;

    public void Show(int winIndex)
    {
        MyWin_.gameObject.SetActive(winIndex == 1);
        OtherFail_.gameObject.SetActive(winIndex == 1);
        MyFail_.gameObject.SetActive(winIndex == 0);
        OtherWin_.gameObject.SetActive(winIndex == 0);
    }
}
