/*
 * Star card entry whose property entity is looked up from effectId on first access and then
 * cached.
 */
using UnityEngine;
using LitJson;
public class PRIVORAStarCard : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int cardId;   

	[PRIVORAAsyncResponse]
	public int state;   

	[PRIVORAAsyncResponse]
	public int effectId;   

	private PRIVORAStarCardProperty propertyValue;

	public PRIVORAStarCardProperty starCardProperty
	{
		get
		{
			// Once cached, a later change to effectId no longer changes the returned property.
			if (propertyValue == null)
			{
				propertyValue = PRIVORAEntityFactory.create<PRIVORAStarCardProperty>(effectId);
			}
			return propertyValue;
		}
	}
}
