using UnityEngine;



/// <summary>
/// Base for the boards of a player info view; each board fills itself from one card.
/// </summary>
public abstract class PRIVORABalerInfoBoardBase : MonoBehaviour
{
    /// <summary>
    /// ui传来数据
    /// </summary>
    /// <param name="card"></param>
    public abstract void loadData(PRIVORACard card);
}
