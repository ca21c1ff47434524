/*
 * A card ability and position pair; neither field carries a request or response marker.
 */
using UnityEngine;

public class JsonborrowCardInfo : CCAsyncNetEntity
{
	public int cardAbility;  //球卡requestIds
	public int cardPosition;//球卡可放位置


	public JsonborrowCardInfo() { }
}
