/*
 * Describes one purchasable tactician card with its currency cost and bought flag.
 */
using UnityEngine;

public class TacticianBuyCard : CCAsyncNetEntity {
    [CCAsyncResponse]
    public Card card;

    [CCAsyncResponse]
    public int costTacticianCurrency = -99;

    [CCAsyncResponse]
    public int isBuy = -99;
}
