/*
 * Report confirmation board: cancel destroys it at once, and commit shows a localized thank-you
 * message before destroying it; both play the button sound.
 */
using UnityEngine; 
using UnityEngine.UI; 

public class ChatReportBoard : MonoBehaviour
{

	[SerializeField]
	Button cancelButton_ ;

	[SerializeField]
	Button commitButton_ ;

	void Start()
	{
		cancelButton_.onClick.AddListener(onCancelClick);
		commitButton_.onClick.AddListener(onCommitClick);
	}
	 

	void OnDestroy()
	{
		cancelButton_.onClick.RemoveListener(onCancelClick);
		commitButton_.onClick.RemoveListener(onCommitClick);
	}


	void onCancelClick(){
		DestroyImmediate(gameObject);
		CMM.current.playSoundEffect("Audio/hitButton");
	}
	void onCommitClick(){
		CMM.current.ui.showSingletonMessage(l.localize("感谢您的举报，内容已提交!"), 1.5f);
		CMM.current.playSoundEffect("Audio/hitButton");
		// DestroyImmediate removes the board within the same frame.
		DestroyImmediate(gameObject);

	}
	
	
}
