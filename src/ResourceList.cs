/*
 * Table entity with two columns, dllVer and resourceDataUrl.
 */
using UnityEngine;
public class ResourceList : CCEnity
{

    [CCTableCol]
	public int dllVer;
    [CCTableCol]
	public string resourceDataUrl;

    public ResourceList()
    {

    }
}
