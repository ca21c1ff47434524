using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 切换语言板子
/// </summary>
public class PRIVORALanguageBoard : PRIVORAMaskBehaviour
{

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button closeButton_;

    /// <summary>
    /// 黑背景按钮
    /// </summary>
    public Button blackButton_;


    /// <summary>
    /// 上下文
    /// </summary>
	public GameObject context_;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        closeButton_.onClick.AddListener(closeClick);
        blackButton_.onClick.AddListener(closeClick);
    }



    // Use this for initialization
    void Start()
    {
        // One item is created under context_ for each entry in the language config, in config
        // order.
        CMLanguage[] _soureces = CMEntityFactory.createBySource<CMLanguage>(
			"CMData/CMConfig/CMLanguage"
        );

        for (int i = 0; i < _soureces.Length; i++)
        {
            CMM.current.ui.show<PRIVORALanguageBoardItem>("Prefabs/UI/Set/", context_.transform).LoadData(_soureces[i]);
        }
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    protected void closeClick()
    {
        // The close button and the black background share this handler.
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
}
