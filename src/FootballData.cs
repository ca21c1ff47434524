/*
 * Serializable network entity that declares no members of its own.
 */
using System;
using LitJson;


[System.Serializable]
public class FootballData : CCAsyncNetEntity
{
	
}
