/*
 * Registers this canvas as CMM.current.uiStay and keeps its parent alive across scene loads.
 * RemoveSomeChildrens clears its children except two named boards.
 */
using Pomelo.DotNetClient;
using UnityEngine;

public class UICanvasStay : MonoBehaviour
{
    void Awake()
    {
        CMM.current.uiStay = this;
    }

    private void Start()
    {
        DontDestroyOnLoad(transform.parent.gameObject);
    }

    void Update() {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                
            }
        }
    }

    /// <summary>
    /// 移除一些子元素
    /// </summary>
    public void RemoveSomeChildrens()
    {
        // Destroy is deferred to the end of the frame, so childCount and the indexes stay fixed
        // while this loop runs forward.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            if(!go.name.Equals("PRIVORAMatchStartNoticeBoard(Clone)") && !go.name.Equals("PRIVORAMatchFloatingBoard(Clone)"))
            {
                Destroy(go);
            }    
        }
    }
}
