/*
 * Local settings with a selected language id, plus a language table row with name and
 * systemLanguage columns.
 */
using UnityEngine;

/// <summary>
/// 本地数据
/// </summary>
public class CMLocalSystemData:CMTableEnity
{
	public CMLocalSystemData ()
	{
	}
	
	public int languageId=CMObj.default_value;
}

public class CMLanguage:CMTableEnity
{
	public CMLanguage()
	{
		
	}
	[CMTableCol]
	public string name;
	[CMTableCol]
	public int systemLanguage;
}
