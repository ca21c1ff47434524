/*
 * Serializable CCSingleton that holds only one integer setting.
 */
using System;
using CCSingleton;

[System.Serializable]
	public class GuildTaskData : CCSingleton<GuildTaskData>  {
		public int TaskLimit;//最多的任务数
	}
