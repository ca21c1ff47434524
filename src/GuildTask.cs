/*
 * Defines a serializable table row for a guild task: type code, two parameters, item, times,
 * quality, personal and guild award strings, name and description.
 */
using System;

[System.Serializable]
	public class GuildTask : CCTableEnity {
		[CCTableCol]
		public int id;
		[CCTableCol]
		public int Type;			//ETaskType
		[CCTableCol]
		public int param1;
		[CCTableCol]
		public int param2;
		[CCTableCol]
		public int item;
		[CCTableCol]
		public int times;
		[CCTableCol]
		public int quality;
		[CCTableCol]
		public string personAward;
		[CCTableCol]
		public string GuildAward;
		[CCTableCol]
		public string Name;
		[CCTableCol]
		public string Desc;
	}
