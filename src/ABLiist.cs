/// <summary>
/// One row of the CDN's ABList.txt: the asset path (abSource) served from the downloaded bundle
/// abName; dataPath is set after download to the bundle's file on disk.
/// </summary>
public class ABLiist : CMTableEnity {
    [CMTableCol] public string abSource;
    [CMTableCol] public string abName;
    public string dataPath;
}
