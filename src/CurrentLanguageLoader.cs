/// <summary>
/// 当前语言: texts by key in the language in use, through the game's own localisation (l.localize).
/// </summary>
public class CurrentLanguageLoader
{
    private static CurrentLanguageLoader current_;

    public static CurrentLanguageLoader getCurrentLanguageLoader()
    {
        if (current_ == null)
        {
            current_ = new CurrentLanguageLoader();
        }
        return current_;
    }

    public string getText(string key)
    {
        return key.localize();
    }

    /// <summary>
    /// The text with {0}, {1}... filled in from args.
    /// </summary>
    public string getTextFormat(string key, params object[] args)
    {
        return string.Format(getText(key), args);
    }
}
