/*
 * Shows a first-guide panel with the player's worn assistant jersey model and colored buff labels.
 * It closes when the hand button is tapped, clearing the first-time flag on CMM.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuideFirst : MonoBehaviour {
       [SerializeField] protected Button handPosButton_;

       [SerializeField] protected Transform role3D;
       private AssistantJersey assistantJersey;
       private GameObject real3DBallerObj_;
       [SerializeField] protected Text[] buff;

       private void Start()
       {
              // The listener is added before the early returns, so tapping works even when no
              // model loads.
              handPosButton_.onClick.AddListener(click);
              if (!GM.current.playerClub.CanLoadAssistantJerseyModel)
              {
                     return;
              }
              assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
              if (assistantJersey == null)
              {
                     return;
              }
              string path = "Prefabs/DressingGirl/" + assistantJersey.modelName;
              string objName = (assistantJersey.modelName + "(Clone)");

              real3DBallerObj_ = GM.current.objectPool.pop(objName, path, role3D.transform);
              real3DBallerObj_.layer = LayerMask.NameToLayer("UI");
              var children = real3DBallerObj_.GetComponentsInChildren<Transform>();
              foreach (var item in children)
              {
                     item.gameObject.layer = LayerMask.NameToLayer("UI");
              }
              if (real3DBallerObj_ != null)
              {
                     real3DBallerObj_.GetComponent<girlClothChose>().changeCloth(assistantJersey, 0);
              }

              // Buff labels are colored only when a model loaded, because the returns above end
              // Start first. Label i is wrapped in a rich-text color tag taken from the CardState
              // with id i + 1, so buff[0] uses card 1.
              for (int i = 0; i < buff.Length; i++)
              {
                     CardState cardState = CCEntityFactory.create<CardState>(i + 1);
                     buff[i].text = string.Format("<color={0}>{1}</color>", cardState.color, buff[i].text);
              }

       }

       protected void click()
       {
              CMM.current.isFirstForGM = false;

              transform.CCClose();
       }
}
