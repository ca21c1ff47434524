namespace IMSDK
{
    /// <summary>
    /// Handler for one IM SDK protocol event.
    /// </summary>
    public delegate void Callback<T>(T arg1);
}
