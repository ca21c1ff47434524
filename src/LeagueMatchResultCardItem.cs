/*
 * Holds Inspector-assigned UI references for one league match result card and has no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueMatchResultCardItem : MonoBehaviour {
    [SerializeField]
    private Text name_;
    [SerializeField]
    public Text LV;

    [SerializeField]
    public CCLoadingBar expsLoadingBar;

    [SerializeField]
    private Text goalCount_;

    [SerializeField]
    private Text position_;
}
