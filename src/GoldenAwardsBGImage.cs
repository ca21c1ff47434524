using UnityEngine;

/// <summary>
/// Both Unity callbacks do nothing unless a hot patch is registered.
/// </summary>
public class GoldenAwardsBGImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // A patch lets startup behaviour be added without shipping a new build.
        if (IFix.WrappersManagerImpl.IsPatched(21107))
        {
            IFix.WrappersManagerImpl.GetPatch(21107).__Gen_Wrap_2(this);
            return;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
        // This check runs every frame while the component is enabled.
        if (IFix.WrappersManagerImpl.IsPatched(21108))
        {
            IFix.WrappersManagerImpl.GetPatch(21108).__Gen_Wrap_2(this);
            return;
        }
	
	}
}
