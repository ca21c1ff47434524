/*
 * Login entity holding its route; uname and upwd are tagged as table columns and request fields,
 * and cuid as a table column and response field.
 */
using UnityEngine;

[System.Serializable]
public class CMChannelData:CMAsyncNetEntity
{
	public CMChannelData()
	{
		route="connector.entryHandler.login";
	}
	
	[CMTableCol]
	[CMAsyncRequest]
	public string uname;
    [CMTableCol]
	[CMAsyncRequest]
	public string upwd;
    [CMAsyncRequest]
	public string tdid2;
		
	[CMTableCol]
	[CMAsyncResponse]
	public string cuid;
}
