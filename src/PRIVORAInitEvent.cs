/*
 * Links four match-result events on the PRIVORADelegate singleton to coroutines on this
 * MonoBehaviour singleton. Each handler starts its matching coroutine, which ends at its first
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAInitEvent : PRIVORAMonoSingleton<PRIVORAInitEvent>
{
	/// <summary>
	/// Subscribes while the object is enabled. OnDisable removes the same four handlers, so an
	/// inactive object gets no callbacks and re-enabling does not add a handler twice.
	/// </summary>
	private void OnEnable()
	{
		PRIVORASingleton<PRIVORADelegate>.current.evtCarrerMatchResult += startPopListCarrarResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtWarmUpMatchResult += startPopListWarmUpResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtTrainingMatchResult += startPopListTrainingResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtArenaMatchResult += startPopListArenaResultPanel;
	}

	private void OnDisable()
	{
		PRIVORASingleton<PRIVORADelegate>.current.evtWarmUpMatchResult -= startPopListWarmUpResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtCarrerMatchResult -= startPopListCarrarResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtTrainingMatchResult -= startPopListTrainingResultPanel;
		PRIVORASingleton<PRIVORADelegate>.current.evtArenaMatchResult -= startPopListArenaResultPanel;
	}

	private void startPopListCarrarResultPanel()
	{
		StartCoroutine(popListCarrarResultPanel());
	}

	private IEnumerator popListCarrarResultPanel()
	{
		yield break;
	}

	private void startPopListWarmUpResultPanel()
	{
		StartCoroutine(popListWarmUpResultPanel());
	}

	private IEnumerator popListWarmUpResultPanel()
	{
		yield break;
	}

	private void startPopListTrainingResultPanel()
	{
		StartCoroutine(popListTrainingResultPanel());
	}

	private IEnumerator popListTrainingResultPanel()
	{
		yield break;
	}

	private void startPopListArenaResultPanel()
	{
		StartCoroutine(popListArenaResultPanel());
	}

	private IEnumerator popListArenaResultPanel()
	{
		yield break;
	}
}
