/*
 * Translates Chinese source strings into English using several CMLocalizeWord tables. Each table
 * has its own static cache and its own lookup method. On first call, a lookup method loads its
 * table through CMEntityFactory.createBySource, whatever the language. It then translates only
 * when CMM.current.useSystemLanguage is English, by scanning for a row whose china equals the
 * input. A miss logs an error that names the table and returns the input unchanged, and so does
 * any other language. The string extension methods at the end return their input without touching
 * the tables.
 */
using System;
using UnityEngine;

/// <summary>
/// 暂时只有一语言 中文 ，先作返回不处理
/// </summary>
public static class DFCI
{
	/// <summary>
	/// Each cache stays null until its lookup method first runs, and is then reused for the rest of
	/// the process; no code here clears or reloads it.
	/// </summary>
	static CMLocalizeWord[] localizesWord = null;
	static CMLocalizeWord[] uiLocalizesWord = null;
	static CMLocalizeWord[] matchUiLocalizesWord = null;
	static CMLocalizeWord[] matchCodeLocalizesWord=null;
	static CMLocalizeWord[] technicalTermLocalizesWord = null;
	static CMLocalizeWord[] tipUILocalizesWord=null;
	static CMLocalizeWord[] matchLocalizesWord = null;
	static CMLocalizeWord[] loginLocalizesWord;

	/// <summary>
	/// The scan is linear, so cost grows with table size. The first row whose china matches wins,
	/// so with rows (A→x) then (A→y) the input A becomes x.
	/// </summary>
	public static string DFClol(string str)
	{
		// This null check loads the table once. It runs before the language check, so the table is
		// read even when no translation follows.
		if (localizesWord == null)
			localizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMLocalizeWord");
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
			for (int i = 0; i < localizesWord.Length; i++) {
				// The input is the argument to Equals, so a null str matches no row and reaches
				// the error log instead of throwing.
				if (localizesWord [i].china.Equals (str)) {
					str = localizesWord [i].english;
					bCheck = true;
					break;
				}
			}
			// Reached only when the loop ended without a break; the returned value is then the
			// original input.
			if (bCheck == false) {
				Debug.LogError ("  CMLocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

    /// <summary>
    /// Same load-once, translate-on-English pattern as DFClol, run against the UI table; only the
    /// source path and the log label differ.
    /// </summary>
    public static string DFCUIlol(string str)
    {
        if (uiLocalizesWord == null)
            uiLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMUILocalizeWord");
        if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
            for (int i = 0; i < uiLocalizesWord.Length; i++)
            {
                if (uiLocalizesWord[i].china.Equals(str)) {
                    str = uiLocalizesWord[i].english;
					bCheck = true;
					break;
				}
            }
			if (bCheck == false) {
				Debug.LogError ("  CMUILocalizeWord   Don't have ==>" + str);
			}
        }
        return str;
    }

	public static string PRIVORAMatchUIlol(string str)
	{
		if (matchUiLocalizesWord == null)
			matchUiLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMMatchUILocalizeWord");
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
			for (int i = 0; i < matchUiLocalizesWord.Length; i++)
			{
				if (matchUiLocalizesWord[i].china.Equals(str)) {
					str = matchUiLocalizesWord[i].english;
					bCheck = true;
					break;
				}
			}
			if (bCheck == false) {
				Debug.LogError ("  CMMatchUILocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

	/// <summary>
	/// Same pattern, run against the match code table.
	/// </summary>
	public static string PRIVORAMatchCodelol(string str)
	{
		if (matchCodeLocalizesWord == null)
			matchCodeLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMMatchCodeLocalizeWord");
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
			for (int i = 0; i < matchCodeLocalizesWord.Length; i++)
			{
				if (matchCodeLocalizesWord[i].china.Equals(str)) {
					str = matchCodeLocalizesWord[i].english;
					bCheck = true;
					break;
				}
			}
			if (bCheck == false) {
				Debug.LogError ("  CMMatchCodeLocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

	/// <summary>
	/// Same pattern, run against the tip UI table.
	/// </summary>
	public static string PRIVORATiplol (string str)
	{
		if (tipUILocalizesWord == null)
			tipUILocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMTipUILocalizeWord");
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
			for (int i = 0; i < tipUILocalizesWord.Length; i++)
			{
				if (tipUILocalizesWord[i].china.Equals(str)) {
					str = tipUILocalizesWord[i].english;
					bCheck = true;
					break;
				}
			}
			if (bCheck == false) {
				Debug.LogError ("  CMTipUILocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

	/// <summary>
	/// Same pattern, run against the technical term table.
	/// </summary>
	public static string PRIVORATechnicalTermlol(string str)
	{
		if (technicalTermLocalizesWord == null)
			technicalTermLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMTechnicalTermLocalizeWord");
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			bool bCheck = false;
			for (int i = 0; i < technicalTermLocalizesWord.Length; i++)
			{
				if (technicalTermLocalizesWord[i].china.Equals(str)) {
					str = technicalTermLocalizesWord[i].english;
					bCheck = true;
					break;
				}
			}
			if (bCheck == false) {
				Debug.LogError ("  CMTechnicalTermLocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

	/// <summary>
	/// Here bCheck is declared outside the English branch, but it is only read inside that branch,
	/// so the result matches the other lookups.
	/// </summary>
	public static string PRIVORAMatchlol(string str) {
		if (matchLocalizesWord == null)
			matchLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord> ("CMData/CMConfig/CMMatchILocalizeWord");
		bool bCheck = false;
		if (CMM.current.useSystemLanguage == SystemLanguage.English) {
			for (int i = 0; i < matchLocalizesWord.Length; i++) {
				if (matchLocalizesWord [i].china.Equals (str)) {
					str = matchLocalizesWord [i].english;
					bCheck = true;
					break;
				}
			}
			if (bCheck == false) {
				Debug.LogError ("  CMMatchILocalizeWord   Don't have ==>" + str);
			}
		}
		return str;
	}

	/// <summary>
	/// The login cache field has no initializer, but as a static reference it also starts null, so
	/// the lazy load behaves like the others.
	/// </summary>
	public static string Loginlol(string str)
	{
		if (loginLocalizesWord == null)
			loginLocalizesWord = CMEntityFactory.createBySource<CMLocalizeWord>("CMData/CMConfig/CMLoginLocalizeWord");
		bool bCheck = false;
        if (CMM.current.useSystemLanguage == SystemLanguage.English)
        {
            for (int i = 0; i < loginLocalizesWord.Length; i++)
            {
                if (loginLocalizesWord[i].china.Equals(str)) {
                    str = loginLocalizesWord[i].english;
					bCheck = true;
					break;
				}
            }
			if (bCheck == false) {
				Debug.LogError ("  CMLoginLocalizeWord   Don't have ==>" + str);
			}
        }
        return str;
	}

	/// <summary>
	/// These extension methods ignore the language setting and the tables, and return the same
	/// reference they receive, including null.
	/// </summary>
	public static string DFClocalize(this string str)
	{
		return str;
	}

	public static string UIlocalize(this string str)
	{
		return str;
	}

	public static string MatchUIlocalize(this string str)
	{
		return str;
	}

	public static string MatchCodelocalize(this string str)
	{
		return str;
	}

	public static string TechnicalTermlocalize(this string str)
	{
		return str;
	}

	public static string Tiplocalize(this string str)
	{
		return str;
	}

	public static string Matchlocalize(this string str)
	{
		return str;
	}

   
	public static string Loginlocalize(this string str)
	{
		return str;
	}
}
