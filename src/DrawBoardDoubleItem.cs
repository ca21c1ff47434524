/*
 * Holds two DrawBoardItem views and forwards a draw entry and its owning DrawBoard to one of them,
 * chosen by calling loadData1 or loadData10; both calls pass 1 as the last argument.
 */
using UnityEngine;

public class DrawBoardDoubleItem : MonoBehaviour
{
    [SerializeField]
    protected DrawBoardItem drawBoardItem1_;
    [SerializeField]
    protected DrawBoardItem drawBoardItem10_;
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {

    }
    public void loadData1(ListAndExpireTime drawCardListAndTime, DrawBoard drawBoard)
    {
        drawBoardItem1_.loadData(drawCardListAndTime, drawBoard,1);
    }
    public void loadData10(ListAndExpireTime drawCardListAndTime, DrawBoard drawBoard)
    {
        drawBoardItem10_.loadData(drawCardListAndTime, drawBoard,1);
    }

}
