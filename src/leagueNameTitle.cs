/*
 * Displays a league name string in a Text title.
 */
using UnityEngine;
using UnityEngine.UI;

public class leagueNameTitle : MonoBehaviour {
    [SerializeField]
    protected Text
    title;

    public void load(string text) {

        title.text = text;
    }
}
