using UnityEngine;

public class RanderShadowTest : MonoBehaviour
{

    public RenderTexture t;

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame so a texture swapped in the inspector shows at once.
        GetComponent<Renderer>().material.mainTexture = t;
    }
    void OnGUI()
    {
        // Also draws the texture as a 100 by 100 pixel preview in the top-left corner.
        GUI.DrawTexture(new Rect(0, 0, 100, 100), t);
    }
}
