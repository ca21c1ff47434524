/*
 * Table row type for chat display settings: the channel name and the colours for channel, text,
 * nickname and time. It is loaded once from a data table and looked up by id.
 */
using UnityEngine;
using System.Security.Cryptography;

public sealed class PRIVORAChatConfig : PRIVORATableEnity
{
	
	[PRIVORATableCol]
    public string channelName;

	[PRIVORATableCol]
    public string channelColor;

	[PRIVORATableCol]
    public string textColor;

    [PRIVORATableCol]
    public string userNickNameColor;

    [PRIVORATableCol]
    public string timeColor;

    static PRIVORAChatConfig[] cacheArr_;
	
	public static PRIVORAChatConfig getConfig(int id)
	{
		// The table is read on the first call only and cached for all later calls.
		if(cacheArr_ == null)
		{
			cacheArr_ = PRIVORAEntityFactory.createBySource<PRIVORAChatConfig>("PRIVORAData/PRIVORAConfig/PRIVORAChatConfig");
		}
		// The id is used directly as an array index, so an id outside the loaded rows throws
		// IndexOutOfRangeException.
		return cacheArr_[id];
	}
	
}
