using System;

/// <summary>
/// Version of the installed client, from CMData/CMConfig/VersionConfig; also the locally saved
/// version.
/// </summary>
[Serializable]
public class VersionConfig : CMTableEnity {
    [CMTableCol] public int majorVer;
    [CMTableCol] public int minorVer;
    [CMTableCol] public int codeVer;
    [CMTableCol] public int resVer;
}
