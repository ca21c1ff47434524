/*
 * Holds one serializable guild log entry filled from a server reply: an id, a type code and five
 * string parameters.
 */
using System;

[System.Serializable]
	public class GuildLogInfo : CCAsyncNetEntity {
		[CCAsyncResponse]
		public uint    LogId		;
		[CCAsyncResponse]
		public ushort  LogType		;		//ELogType
		[CCAsyncResponse]
		public  string LogParam1	;
		[CCAsyncResponse]
		public  string LogParam2	;
		[CCAsyncResponse]
		public  string LogParam3	;
		[CCAsyncResponse]
		public  string LogParam4	;
		[CCAsyncResponse]
		public  string LogParam5	;
	}
