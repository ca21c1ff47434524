/*
 * Mail records filled from async responses, with localized display text. Title, content and sender
 * name each have an id: 0 uses the raw text field, -99 gives an empty string, and any other id
 * looks the text up in the CMLocalizeMailWord table for English or Chinese. When the template has
 * placeholders, contentArgs are substituted into it. PRIVORAMailItem and PRIVORAAccessory are
 * smaller records, one for a club entry and one for an attached item type and count.
 */
using LitJson;
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class PRIVORAMail : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public int sendId = -99;
    [PRIVORAAsyncResponse] public string sendName;
    [PRIVORAAsyncResponse] public string title;
    [PRIVORAAsyncResponse] public string content;
    [PRIVORAAsyncResponse] public string[] contentArgs;
    [PRIVORAAsyncResponse] public PRIVORAAccessory[] accessory;
    [PRIVORAAsyncResponse] public DateTime sendTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse] public DateTime readTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse] public PRIVORAMailState state;

    [PRIVORAAsyncResponse] public int type;
    [PRIVORAAsyncResponse] public int badgeId;
    [PRIVORAAsyncResponse] public int borderId;

    [PRIVORAAsyncResponse] public int titleId = -99;
    [PRIVORAAsyncResponse] public int contentId = -99;
    [PRIVORAAsyncResponse] public int sendNameId = -99;

    [PRIVORAAsyncResponse] public int societyResId;
    [PRIVORAAsyncResponse] public int societyId;

    /// <summary>
    /// Scans the table rows in order for titleId. Only contentArgs[0] is ever substituted into a
    /// title template.
    /// </summary>
    [PRIVORAIgnore]
    public string title_
    {
        get
        {
            if (titleId == 0) return title;
            else if (titleId == -99) return "";
            else
            {
                // The table is fetched again on every read of title_, and the row is found by
                // comparing ids in the loop.
                CMLocalizeMailWord[] localizeWords = PRIVORAEntityFactory.createBySource<CMLocalizeMailWord>();
                for (int i = 0; i < localizeWords.Length; i++)
                {
                    if (localizeWords[i].id == titleId)
                    {
                        if (CMM.current.useSystemLanguage == SystemLanguage.English)
                        {
                            // Formatting runs only if the text has both braces and at least one
                            // argument exists. For example, "{0} won" with args ["A"] gives "A
                            // won"; without braces the text is returned unchanged.
                            if (localizeWords[i].english.Contains("{") && localizeWords[i].english.Contains("}") && contentArgs.Length > 0)
                            {

                                return string.Format(localizeWords[i].english, contentArgs[0]);
                            }
                            return localizeWords[i].english;
                        }
                        else if (CMM.current.useSystemLanguage == SystemLanguage.Chinese)
                        {
                            if (localizeWords[i].china.Contains("{") && localizeWords[i].china.Contains("}") && contentArgs.Length > 0)
                            {
                                return string.Format(localizeWords[i].china, contentArgs[0]);
                            }
                            return localizeWords[i].china;
                        }
                    }
                }
                // This point is reached when no row has titleId, or when the language is neither
                // English nor Chinese.
                return title;
            }

        }
    }

    /// <summary>
    /// Takes the first row whose id equals contentId, then formats it for the current language.
    /// </summary>
    [PRIVORAIgnore]
    public string content_
    {
        get
        {
            if (contentId == 0) return content;
            else if (contentId == -99) return "";
            else
            {
                CMLocalizeMailWord localizeWord = PRIVORAEntityFactory.createBySource<CMLocalizeMailWord>().FirstOrDefault(a => a.id == contentId);

                if (localizeWord != null)
                {
                    if (CMM.current.useSystemLanguage == SystemLanguage.English)
                    {
                        // English passes every entry of contentArgs, while Chinese below can fill
                        // two arguments.
                        if (localizeWord.english.Contains("{") && localizeWord.english.Contains("}") && contentArgs.Length > 0)
                        {
                            // The cast to object[] makes each array entry fill its own
                            // placeholder, instead of the whole array being passed as a single
                            // argument.
                            return string.Format(localizeWord.english, (object[])contentArgs);
                        }
                        return localizeWord.english;
                    }
                    else if (CMM.current.useSystemLanguage == SystemLanguage.Chinese)
                    {
                        if (localizeWord.china.Contains("{") && localizeWord.china.Contains("}") && contentArgs.Length > 0)
                        {
                            // With one argument only {0} is filled. With two or more, only the
                            // first two are passed, so args ["A","B","C"] supply just {0} and {1}.
                            if (contentArgs.Length == 1)
                            {
                                return string.Format(localizeWord.china, contentArgs[0]);
                            }
                            else
                            {
                                return string.Format(localizeWord.china, contentArgs[0], contentArgs[1]);
                            }
                        }
                        return localizeWord.china;
                    }
                }
                // Raw content is used when no row has contentId, or when the language is neither
                // English nor Chinese.
                return content;
            }
        }
    }

    /// <summary>
    /// Unlike title_ and content_, fetches the row by id through create, and it does no placeholder
    /// formatting.
    /// </summary>
    [PRIVORAIgnore]
    public string sendName_
    {
        get
        {
            if (sendNameId == 0) return sendName;
            else if (sendNameId == -99) return "";
            else
            {
                CMLocalizeMailWord localizeWord = PRIVORAEntityFactory.create<CMLocalizeMailWord>(sendNameId);
                if (CMM.current.useSystemLanguage == SystemLanguage.English)
                {
                    return localizeWord.english;
                }
                else if (CMM.current.useSystemLanguage == SystemLanguage.Chinese)
                {
                    return localizeWord.china;
                }
                // Languages other than English and Chinese get an empty string here, not the raw
                // sendName.
                return "";
            }
        }
    }
}


/// <summary>
/// A club entry in mail. None of its fields carry the PRIVORAAsyncResponse attribute.
/// </summary>
[Serializable]
public class PRIVORAMailItem : PRIVORAAsyncNetEntity
{
    public string clubName;
    public int borderId;
    public int badgeId;
    public int clubId;
    public PRIVORAMailType type;
    
}


/// <summary>
/// Item attached to a mail, given as its type and count. The count defaults to -99.
/// </summary>
public class PRIVORAAccessory : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public PRIVORAClassType type;
    [PRIVORAAsyncResponse] public int number = -99;
}
