/*
 * Visitor login entity: it sends userIMEI, tdid2 and channelId and receives text, cuid and
 * registerState, with userIMEI and cuid tagged as table columns.
 */
using UnityEngine;

[System.Serializable]
public class CMChannelVisterData:CMAsyncNetEntity
{
	public CMChannelVisterData()
	{
		route="connector.entryHandler.visterLogin";
	}
    [CMAsyncRequest]
	[CMTableCol]
	public string userIMEI;
    [CMAsyncRequest]
	public string tdid2;
		
	[CMAsyncResponse]
	public string text;

    [CMTableCol]
	[CMAsyncResponse]
	public string cuid;
	
	[CMAsyncResponse]
	public int registerState ;

	[CMAsyncRequest]
	public string channelId = string.Empty;
}
