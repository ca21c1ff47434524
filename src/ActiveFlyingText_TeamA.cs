/*
 * Team A popup: disPlayExtend stores the baller name, display writes it and the skill text into
 * the labels and brings the object on top, stopDisplay stops transform actions and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveFlyingText_TeamA : MonoBehaviour {

  [SerializeField]
  protected Text teamABallerNameText_;
  [SerializeField]
  protected Text skillNameText_;
  
  private string ballerName_;
  private Team team_;

  public void disPlayExtend(string name) {
    ballerName_ = name;
  }

  public void display(string text, Team team) {
    team_ = team;
    teamABallerNameText_.text = ballerName_;
    skillNameText_.text = text;
    gameObject.SetActive(true);
    transform.SetAsLastSibling();
  }

  public void stopDisplay() {
    transform.stopAllAction();
    gameObject.SetActive(false);
  }
}
