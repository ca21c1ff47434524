/*
 * Once at start, replaces the sibling Text's content with l.localize of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCLocalizeForText : MonoBehaviour {
	
	Text text_;
	
	void Start () {
		
		text_ = this.GetComponent<Text> ();
		
		text_.text = l.localize (text_.text);
	}
}
