/*
 * Serializable pair of integers, id and start, with no behaviour.
 */
using System;
using UnityEngine;
using SimpleJson;
using IFix.Core;

[Serializable]
public class CurrentLevel
{
	public int id;
	public int start;
}
