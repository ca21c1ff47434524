/*
 * One borrowed card id with its timestamp; this is the element type of
 * GetSocietyRentWrapper.borrowCardInfos.
 */
using System;
using UnityEngine;

public class BorrowCardInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int borrowCardId;  //被借卡球卡Id
	[CCAsyncResponse]
	public DateTime societyAskTime = CCObj.default_time ;//被借卡戳


	public BorrowCardInfo() { }
}
