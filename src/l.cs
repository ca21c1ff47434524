/// <summary>
/// localize passes the string to lol, which returns it unchanged.
/// </summary>
public static class l
{
    public static string lol(string str)
    {
        return str;
    }
    public static string localize(this string str)
    {
        return lol(str);
    }
}
