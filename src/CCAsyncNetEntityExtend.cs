/// <summary>
/// Lookups over arrays of net entities.
/// </summary>
public static class CCAsyncNetEntityExtend
{
    /// <summary>
    /// First element with this id, or null when the array is null or holds none.
    /// </summary>
    public static T findById<T>(this T[] arr, int id) where T : CCAsyncNetEntity
    {
        if (null == arr)
        {
            return null;
        }
        for (int i = 0; i < arr.Length; i++)
        {
            if (null != arr[i] && arr[i].id == id)
            {
                return arr[i];
            }
        }
        return null;
    }
}
