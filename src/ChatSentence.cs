/*
 * Displays one chat line: sets the channel label and message text, then sizes the text rect and
 * its LayoutElement to between one and three lines. loadData uses the data's own chat text, while
 * loadText takes a supplied message. Both set the text first because load measures text_.text.
 */
using UnityEngine; 
using UnityEngine.UI; 

public class ChatSentence : MonoBehaviour
{
	[SerializeField]
	 protected   Text channelIconText_ ;
	[SerializeField]
	 protected   Text text_ ;
	 protected const float single_line_height = 22;

	 protected LayoutElement layoutEle_ ;

	protected ChatData data_;

	protected int dotCount_ ;

	virtual protected void Awake() {
		layoutEle_ = GetComponent<LayoutElement>();
	}

	public void loadText( ChatData data , string msg ) {
		localTextValue(data, msg);
		load(data);
	}
	public void localTextValue( ChatData data , string msg ){
		data_ = data;
		channelIconText_.text = data.getChannelText();
		text_.text = msg;
	}
	public void loadData( ChatData data ){
		localTextValue(data, data.getChatText());
		load(data);
	}

	//动态设置行数
	virtual public void load( ChatData data ) {
		TextGenerator generater = new TextGenerator();
		TextGenerationSettings settings =  text_.GetGenerationSettings(Vector2.zero);
		generater.GetPreferredWidth(text_.text ,settings);
		generater.GetPreferredHeight(text_.text ,settings);

		dotCount_ += 23;
		float textMaxX = text_.rectTransform.sizeDelta.x;
		// Estimates lines as characters times font size over rect width. On a first call with 100
		// characters, dotCount_ 23, font size 20 and width 400, this gives ceil(3.85) = 4, clamped
		// to 3, for a height of 66.
		int lines = Mathf.CeilToInt((text_.text.Length - dotCount_ ) * text_.fontSize /textMaxX);
		if(lines <= 0 ) lines = 1;
		else if(lines >= 3) lines = 3;

		layoutEle_.minHeight = single_line_height * lines;
		layoutEle_.preferredHeight = layoutEle_.minHeight;

		float width = lines == 1 ? (text_.text.Length - dotCount_ )* text_.fontSize : textMaxX;
		float height = single_line_height * lines;

		float posX = borderXOffset + width / 2 ;
		float posY = (single_line_height * lines) / 2  +  borderYOffset;

		text_.rectTransform.sizeDelta = new Vector2(width , height);
		// A selfValue of -1 flips the sign, so x lands at borderXOffset plus half the width.
		text_.rectTransform.anchoredPosition = new Vector2(-posX * selfValue, -posY);
	}

	protected int selfValue = -1;
	protected float borderXOffset = 10;
	protected float borderYOffset = -4;

}
