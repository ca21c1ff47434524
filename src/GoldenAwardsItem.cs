/*
 * Defines a table row with a name, a resId and a haveIcon integer column.
 */
using UnityEngine;

	
public class GoldenAwardsItem : CCTableEnity{
	[CCTableCol]
	public string name;
	[CCTableCol]
	public int resId;
	[CCTableCol]
	public int haveIcon;

}
