using System.Collections;

/// <summary>
/// Result board of the newbie guide match. Besides the score it moves the guide on when the match
/// service reports the match as done.
/// </summary>
public class PRIVORAGuideMatchResultPanel : PRIVORACommonResultBoard
{
    public IEnumerator initResultPanel(NewGetResultView result)
    {
        yield return StartCoroutine(initResultPanel());
        if (result.errno == "0")
        {
            loadGuideData();
        }
    }
}
