/*
 * Localized text rows with china and english columns, one built on CMTableEnity and CMTableCol,
 * one on PRIVORATableEnity and PRIVORATableCol.
 */
using UnityEngine;

public class CMLocalizeWord:CMTableEnity
{
	public CMLocalizeWord()
	{
		
	}

	[CMTableCol]
	public string china;
	[CMTableCol]
	public string english;
}

public class CMLocalizeMailWord:PRIVORATableEnity
{
	public CMLocalizeMailWord()
	{
		
	}

	[PRIVORATableCol]
	public string china;
	[PRIVORATableCol]
	public string english;
}
