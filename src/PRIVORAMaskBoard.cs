/*
 * A full-screen mask that swallows clicks through an empty handler and destroys itself once
 * isExeIEchangeAllArmor turns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAMaskBoard : MonoBehaviour {
  [SerializeField]
  protected Button blackButon;//全屏遮罩按钮

  // Use this for initialization
  void Start () {
    blackButon.onClick.AddListener(blackButonClick);//绑定点击事件
  }

  void blackButonClick()
  {

  }
  void Update()
  {
    if (!DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor)
    {
      DestroyImmediate(this.gameObject);
    }
  }
}
