
/// <summary>
/// One version record: four version number parts, a file name, a float size and an isReDownlad
/// flag.
/// </summary>
public class VersionList : CCEnity
{
	[CCTableCol]
	public int mainVer;

	[CCTableCol]
	public int secondeVer;

	[CCTableCol]
	public int revisionVer;

	[CCTableCol]
	public int codeVer;

	[CCTableCol]
	public string fileName;

	[CCTableCol]
	public float size;

	[CCTableCol]
	public bool isReDownlad;
}
