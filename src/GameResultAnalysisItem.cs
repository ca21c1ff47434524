/*
 * Shows one row of match result analysis: a title with our and their values in three text fields.
 * A property shows or hides the row's background image.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResultAnalysisItem : MonoBehaviour
{
    [SerializeField]
    protected Image image_;
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Text our_;
    [SerializeField]
    protected Text their_;

    public bool bgEnable
    {
        get { return image_.enabled; }
        set { image_.enabled = value; }
    }

    public void loadData(string title, string our, string their)
    {
        title_.text = title;
        our_.text = our;
        their_.text = their;
    }
}
