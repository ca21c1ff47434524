/*
 * Shows a text on a billboard, cut to a pixel width with "..." when it is too long; only then do
 * the watch tip and button appear, and the button opens the guild notice board with the full text.
 * Widths are the sums of the font's per-character widths at the text's size and style.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABillboardShow : MonoBehaviour
{
    [SerializeField]
    protected Text billboardText_;

    [SerializeField]
    protected GameObject WatchTip_;

    [SerializeField]
    protected Button WatchButton_;

    string declaration_;

    const int MAX_WIDTH = 400;

    const string suffix = "...";

    /// <summary>
    /// Pixel width of the suffix, measured on the first Show; 0 means not yet measured.
    /// </summary>
    private int suffixWidth = 0;

    void Start()
    {
        WatchButton_.onClick.AddListener(OnWatchClick);
    }

    void OnWatchClick()
    {
        CMM.current.ui.show<PRIVORAGuildNoticeBoard>("Prefabs/UI/Guild/").Load(declaration_);
    }

    void Init()
    {
        if (suffixWidth == 0)
        {
            suffixWidth = CalculateLengthOfText(suffix);
        }
    }

    public void Show(string info, int maxWidth = MAX_WIDTH)
    {
        declaration_ = info;
        Init();

        string text = StripLengthWithSuffix(info, maxWidth);
        // Non-breaking spaces keep the Text from wrapping the line at spaces.
        billboardText_.text = ReplaceSpace(text);
    }

    public static string ReplaceSpace(string sourceStr)
    {
        return sourceStr.Replace(" ", "\u00A0");
    }

    private string StripLengthWithSuffix(string input, int maxWidth = MAX_WIDTH)
    {
        int width = CalculateLengthOfText(input);
        // The tip and button show only when the text gets cut.
        WatchTip_.gameObject.SetActive(width > maxWidth);
        WatchButton_.gameObject.SetActive(width > maxWidth);
        if (width > maxWidth)
        {
           // Room is left for the suffix: with maxWidth 400 and a suffix 30 wide, the kept part
           // aims at 370.
           return StripLength(input, maxWidth - suffixWidth) + suffix; 
        }
        return input;
    }

    private string StripLength(string input, int maxWidth = MAX_WIDTH)
    {
        int stringLen = 0;
        var im_Font = billboardText_.font;
        // Glyphs must be requested first so GetCharacterInfo has widths for this size and style.
        im_Font.RequestCharactersInTexture(input, billboardText_.fontSize, billboardText_.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] charList = input.ToCharArray();
 
        int cutIndex = 0;
        for (int index = 0; index < charList.Length; index++)
        {
            char character = charList[index];
            im_Font.GetCharacterInfo(character, out characterInfo, billboardText_.fontSize);
 
            var tempStringLen = stringLen + (int)characterInfo.width;
            // A character that crosses the limit is kept when its overshoot is no larger than the
            // gap left without it: limit 100, 95 so far, next width 8 gives overshoot 3 against
            // gap 5, so it is kept and the part is 103 wide.
            if(tempStringLen > maxWidth)
            {
                //超过最大宽度
                if(Mathf.Abs(tempStringLen - maxWidth) > Mathf.Abs(maxWidth - stringLen)){
                    //如果tempStringLen比maxWidth还大,返回上一轮
                    break;
                }else{
                    //当前非常接近maxWidth
                    stringLen = tempStringLen;
                    cutIndex ++;
                    break;
                }
            }
 
            stringLen += (int)characterInfo.width;
            cutIndex++;
        }
 
        return input.Substring(0, cutIndex);
    }

     //计算文本长度
    private int CalculateLengthOfText(string message)
    {
        int stringLen = 0;
        var im_Font = billboardText_.font;
        im_Font.RequestCharactersInTexture(message, billboardText_.fontSize, billboardText_.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();
 
        char[] charList = message.ToCharArray();
        foreach (char character in charList)
        {
            im_Font.GetCharacterInfo(character, out characterInfo, billboardText_.fontSize);
            // Each width is truncated to an int before summing.
            stringLen += (int)characterInfo.width;
        }   
 
        return stringLen;
    }
}
