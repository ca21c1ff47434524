/*
 * Username-and-password login entity: uname, upwd, tdid2 and channelId are request fields; text,
 * cuid and isBindIdentity are response fields; only uname, upwd and cuid are table columns.
 */
using UnityEngine;

[System.Serializable]
public class CMChannelNewData:CMAsyncNetEntity
{
	public CMChannelNewData()
	{
		route="connector.entryHandler.loginByUsernameAndPassword";
	}
	[CMAsyncRequest]
	[CMTableCol]
	public string uname;
    [CMAsyncRequest]
	[CMTableCol]
	public string upwd;
    [CMAsyncRequest]
	public string tdid2;

    
	[CMAsyncResponse]
	public string text;
    [CMTableCol]
	[CMAsyncResponse]
	public string cuid;

	[CMAsyncRequest]
	public string channelId = string.Empty;
	
	[CMAsyncResponse]
	public int isBindIdentity  = -99;
}
