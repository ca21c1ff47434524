using System.Collections;

/// <summary>
/// A result panel of a match: initResultPanel fills it with the result of the match just played.
/// </summary>
public interface DFCIResultPanel
{
    IEnumerator initResultPanel();
}
