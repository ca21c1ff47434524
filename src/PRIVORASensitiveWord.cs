/*
 * Loads a list of banned words once and masks them in text. filter replaces every occurrence of
 * each word, in table order, with asterisks of the same length, so "xabcx" with the word "abc"
 * becomes "x***x".
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;

public sealed class PRIVORASensitiveWord : PRIVORATableEnity
{
	
	static string[] sensitiveWords_;
	
	public static string[] getSensitiveWords()
	{
		// The list is loaded on first use and cached for all later calls.
		if(sensitiveWords_ == null)
		{
			sensitiveWords_ = PRIVORATableReader.loadStrings("PRIVORAData/PRIVORATables/PRIVORASensitiveWord");
		}
		return sensitiveWords_;
	}

	public static string filter(string str)
	{
		string filterStr = str;
		string[] sensitiveWords = PRIVORASensitiveWord.getSensitiveWords();
		for (int i = 0; i < sensitiveWords.Length; i++)
		{
            // Words are applied in sequence to the already masked string, so an earlier
            // replacement can stop a later, overlapping word from matching.
            filterStr = filterStr.Replace(sensitiveWords[i], new string(sensitiveWords[i].Select(a => '*').ToArray()));
        }
		return filterStr;
	}
	
}
