/*
 * A full-screen mask that swallows clicks through an empty handler, can reveal an optional text,
 * and destroys itself once isLineupLoadData is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAMaskLoadDataBoard : MonoBehaviour
{
  [SerializeField]
  protected Button blackButon;//全屏遮罩按钮
  public GameObject myText;

  // Use this for initialization
  void Start()
  {
    blackButon.onClick.AddListener(blackButonClick);//绑定点击事件
  }

  void blackButonClick()
  {

  }
  public void showText()
  {
    if (myText != null)
    {
      myText.SetActive(true);
    }
  }
  void Update()
  {
    if (!DFCGM.current.PRIVORAPlayerClub.isLineupLoadData)
    {
      DestroyImmediate(this.gameObject);
    }
  }
}
