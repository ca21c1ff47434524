/*
 * Shows one answer choice of a question on an AnswerBoard and reports the player's pick. loadDate
 * binds the Answer and this choice's index. click compares that index with answer.solution, shows
 * the right or wrong mark, and on a wrong pick passes the solution to the board. setAnswerRoutine
 * then masks the board, sends the result and, if the sync succeeds, asks the board for the next
 * question.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;
public class AnswerItem : MonoBehaviour {
	[SerializeField]
	private Text answerText_;
	[SerializeField]
	protected Image yesImage_;
	[SerializeField]
	protected Image noImage_;
	[SerializeField]
	protected Button item_;
	[SerializeField]
	private GameObject fx_;
	private Answer answer_;
	/// <summary>
	/// Choice number from 1 to 4, compared with Answer.solution.
	/// </summary>
	private int index_;
	private AnswerType answerType_;

	private void Start() {
		if(IFix.WrappersManagerImpl.IsPatched(35349)){IFix.WrappersManagerImpl.GetPatch(35349).__Gen_Wrap_2(this);return;}
		this.item_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
		// The marks and the effect start hidden; click and showFx turn them on.
		this.yesImage_.gameObject.SetActive(false);
		this.noImage_.gameObject.SetActive(false);
		this.fx_.gameObject.SetActive(false);
	}

	private void click() {
		if(IFix.WrappersManagerImpl.IsPatched(35350)){IFix.WrappersManagerImpl.GetPatch(35350).__Gen_Wrap_2(this);return;}
		CMM.current.playSoundEffect("Audio/hitButton");
		int isRight = 0;
		// The result is sent as 1 for a match and 0 otherwise.
		if (this.answer_.solution == this.index_) {
			isRight = 1;
			this.yesImage_.gameObject.SetActive(true);
			this.noImage_.gameObject.SetActive(false);
		}
		else {
			this.yesImage_.gameObject.SetActive(false);
			this.noImage_.gameObject.SetActive(true);
			// On a wrong pick, the parent board's setTrueFx receives the solution index.
			base.GetComponentInParent<AnswerBoard>().setTrueFx(this.answer_.solution);
		}
		base.StartCoroutine(this.setAnswer(isRight));
	}

	private IEnumerator setAnswer(int isRight) {
		if(IFix.WrappersManagerImpl.IsPatched(35351)){return IFix.WrappersManagerImpl.GetPatch(35351).__Gen_Wrap_255(this,isRight);}
		return this.setAnswerRoutine(isRight);
	}

	private IEnumerator setAnswerRoutine(int isRight) {
		// The mask is set before the request. On a server error the routine stops, so getAnswerNew
		// is not called.
		base.GetComponentInParent<AnswerBoard>().setMask();
		SetAnswerWrapper answerWrapper = new SetAnswerWrapper();
		// The integer value of the AnswerType is sent as type.
		answerWrapper.type = (int)this.answerType_;
		answerWrapper.right = isRight;
		yield return base.StartCoroutine(answerWrapper.sync());
		if (answerWrapper.hasServerError) {
			yield break;
		}
		answerWrapper.syncToMemory();
		yield return new WaitForEndOfFrame();
		base.GetComponentInParent<AnswerBoard>().getAnswerNew();
		yield break;
	}

	public void showFx() {
		if(IFix.WrappersManagerImpl.IsPatched(35338)){IFix.WrappersManagerImpl.GetPatch(35338).__Gen_Wrap_2(this);return;}
		this.fx_.gameObject.SetActive(true);
	}

	public void loadDate(Answer answer, int index, AnswerType answerType) {
		if(IFix.WrappersManagerImpl.IsPatched(35333)){IFix.WrappersManagerImpl.GetPatch(35333).__Gen_Wrap_1394(this,answer,index,answerType);return;}
		this.answer_ = answer;
		this.index_ = index;
		this.answerType_ = answerType;
		// Index 1 to 4 picks result1 to result4 with the letters A to D, so index 3 gives "C."
		// followed by result3; any other index leaves the text empty.
		string text = "";
		if (index == 1) {
			text = string.Format("A.{0}", answer.result1);
		}
		else if (index == 2) {
			text = string.Format("B.{0}", answer.result2);
		}
		else if (index == 3) {
			text = string.Format("C.{0}", answer.result3);
		}
		else if (index == 4) {
			text = string.Format("D.{0}", answer.result4);
		}
		this.answerText_.text = text;
		// Empty text, which comes only from an index outside 1 to 4, hides the whole item.
		if (text == "") {
			base.gameObject.SetActive(false);
		}
	}

}
