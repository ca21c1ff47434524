/*
 * Base for boards that fill themselves from a Card through loadData.
 */
using UnityEngine;

public abstract class BalerInfoBoardBase : MonoBehaviour {
    public abstract void loadData(Card card);
}
