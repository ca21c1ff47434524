/*
 * Shows one selectable language entry. LoadData fills it from a CMLanguage record and disables it
 * for the language already in use, and clicking another entry stores its id, saves local settings
 * and reloads the community scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 切换语言item
/// </summary>
public class PRIVORALanguageBoardItem : MonoBehaviour
{
    /// <summary>
    /// 语言名称
    /// </summary>
    public Text nameTxt_;


    /// <summary>
    /// 选择语言按钮
    /// </summary>
    public Button buyItemButton_;

    /// <summary>
    /// 语言数据
    /// </summary>
    private CMLanguage recharge_;

    // Use this for initialization
    void Awake()
    {
        buyItemButton_.onClick.AddListener(buyItemClick);
    }


    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="recharge"></param>
    public void LoadData(CMLanguage recharge)
    {
        recharge_ = recharge;
        nameTxt_.text = recharge_.name.ToString();
        if ((int)CMM.current.useSystemLanguage == recharge_.systemLanguage)
        {
            buyItemButton_.interactable = false;
        } 

    }




    /// <summary>
    /// 选择语言按钮点击
    /// </summary>
    protected void buyItemClick()
	{
        
        // Rechecked on click so reselecting the current language does nothing; the value is
        // written both to the saved local data and to the live setting before the reload.
        if ((int)CMM.current.useSystemLanguage != recharge_.systemLanguage)
        {
            CMM.current.localSystemData.languageId = recharge_.systemLanguage;
            CMM.current.useSystemLanguage = (SystemLanguage)recharge_.systemLanguage;
            CMM.current.saveLocalSystemData();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
        }
	}


}
