/*
 * One clickable name in the list that PRIVORAChatMatchAt builds. loadData stores the board and the
 * name and displays the name, and a click passes that name to the board's addAtName.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchAtCell : MonoBehaviour {

    [SerializeField]
    private Button iconBtn;
    [SerializeField]
    private Text contentText;

	private PRIVORAChatMatchBoard privoRaChatMatchBoard_;
	private string name_;

	void Start () {
		iconBtn.onClick.AddListener (iconClick);
	}

	public void loadData(PRIVORAChatMatchBoard privoRaChatMatchBoard, string name) {
		privoRaChatMatchBoard_ = privoRaChatMatchBoard;
        contentText.text = name;
        name_ = name;
	}

	private void iconClick() {
		privoRaChatMatchBoard_.addAtName (name_);
	}

}
