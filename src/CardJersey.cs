/*
 * Serializable group data row that adds a jersey type column.
 */
using System;

[Serializable]
public class CardJersey  : GroupBaseData
{
	[CCTableCol]
	public CardJerseyType type;
}
