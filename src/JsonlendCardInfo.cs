/*
 * Declares no fields of its own, only a parameterless constructor over CCAsyncNetEntity.
 */
using UnityEngine;

public class JsonlendCardInfo : CCAsyncNetEntity
{
	public JsonlendCardInfo() { }
}
