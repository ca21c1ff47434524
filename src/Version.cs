using System;

/// <summary>
/// One row of the CDN's Version.txt: a released version and where its update package lies
/// (http://host/iosCDN).
/// </summary>
[Serializable]
public class Version : CMTableEnity {
    [CMTableCol] public int majorVer;
    [CMTableCol] public int minorVer;
    [CMTableCol] public int codeVer;
    [CMTableCol] public int resVer;
    [CMTableCol] public string host;
    [CMTableCol] public string iosCDN;
}
