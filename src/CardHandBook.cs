/*
 * Table row for a handbook entry whose cardID column holds a bracketed, comma-separated id list,
 * exposed as ints through cardIds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CardHandBook : CCTableEnity
{
	[CCTableCol]
	public string prafabName;
	
	[CCTableCol]
	public string bookName;
	
	[CCTableCol]
	public int bookImgId;
	
	[CCTableCol]
	public string cardID;
	
	[CCTableCol]
	public string god;
	
	[CCTableCol]
	public int godID;
	
	[CCIgnore]
	public int[] cardIds
	{
		// Each read trims leading '[' and trailing ']' characters, writes the result back into
		// cardID, then parses every piece: "[3,5]" gives {3, 5}.
		get
		{
			List<int> values = new List<int>();
			
			cardID = cardID.TrimStart( new char[] { '[' } );
			cardID = cardID.TrimEnd( new char[] { ']' } );
			string [] cardIdArr = cardID.Split(',');
			foreach (var item in cardIdArr)
			{
				int cardId = int.Parse(item);
				
				values.Add(cardId);
			}
			
			
			return values.ToArray ();
		}
	}
}
