/*
 * Dialog that renames the player's club. Start builds twenty prefix-plus-suffix names from the
 * random-name table, sends them through the checkout wrapper and keeps the returned list. The
 * random button steps through that list and fetches a fresh one when it runs out. Confirm checks
 * the typed name before sending it to the rename wrapper, then updates a share board under the
 * same parent and closes the dialog.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// 编辑器挂载               
/// 父级：               PRIVORAClubCenter
/// 预制件：             ClubInfoChangeName            
/// </summary>
public class PRIVORAClubInfoChangeName : PRIVORAMaskBehaviour {
	[SerializeField]	
	protected InputField nameText_;
	[SerializeField]
    protected Text inputText_;
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button cancelButton_;
    [SerializeField]
    protected Button randomButton_;
    /// <summary>
    /// Index of the next name to show from arrClubName; it is set back to 0 after a new list is
    /// fetched.
    /// </summary>
    int hitNumber = 0;
    /// <summary>
    /// Created in Start; the random button reads the server's name list from it.
    /// </summary>
    PRIVORACheckoutClubNameWrapper checkoutClubNameWrapper;

    private void Awake()
    {
        confirmButton_.onClick.AddListener(confirmButtonClick);
        cancelButton_.onClick.AddListener(cancelButtonClick);
        randomButton_.onClick.AddListener(randomButtonClick);
    }
	
    IEnumerator Start () {
        checkoutClubNameWrapper = new PRIVORACheckoutClubNameWrapper();
        var randomNames = PRIVORAEntityFactory.createBySource<PRIVORARandomName>();

        // Type 1 entries are used as prefixes and type 2 entries as suffixes.
        var prefix = randomNames.Where(a => a.type == 1).ToArray();
        var suffix = randomNames.Where(a => a.type == 2).ToArray();

        var arr = new string[20];
        for (int i = 0; i < 20; i++)
        {
            // Each name is one random prefix word followed by one random suffix word.
            var _prefix = prefix[UnityEngine.Random.Range(0, prefix.Length - 1)].word;
            var _suffix = suffix[UnityEngine.Random.Range(0, suffix.Length - 1)].word;
            var clubName = _prefix + _suffix;
            arr[i] = clubName;
        }
        checkoutClubNameWrapper.randomNames = arr;
        // The coroutine waits for the server reply; on a server error it ends before syncToMemory
        // runs.
        yield return StartCoroutine(checkoutClubNameWrapper.sync());
        if (checkoutClubNameWrapper.hasServerError)
        {
            yield break;
        }
        checkoutClubNameWrapper.syncToMemory();       
    }

    public void cancelButtonClick()
    {
        StartCoroutine(OnCancelButtonClick());
    }

    protected IEnumerator OnCancelButtonClick()
    {
        UIDFCExtend.PRIVORAClose(transform,true);
        yield return new WaitForEndOfFrame();
    }

    protected void confirmButtonClick()
    {
        StartCoroutine(OnConfirmButtonClick());
    }

    protected IEnumerator OnConfirmButtonClick()
    {
		// An empty field only shows a short message and sends nothing.
		if(nameText_.text == "")
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未输入新俱乐部名称！"), 1.5f);
			yield break;
		}
		// Renaming needs at least 100 diamonds; otherwise the currency prompt opens and a warning
		// sound plays.
		if (DFCGM.current.PRIVORAPlayerClub.diamond >= 100)
		{	
			// Each character in the 一 to 龥 range is replaced by two asterisks, so Chinese
			// characters count double. For example, seven Chinese characters give length 14 and
			// pass, while eight give 16 and are rejected, which matches the seven-character limit
			// in the message.
			var r = new Regex("[一-龥]");
			var countedName = nameText_.text;
			countedName = r.Replace(countedName,"**");

			//修改俱乐部名称       
			if (countedName.Length > 14)
			{
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部名称长度最大为7个字，请重新输入！"), 1.5f);
				yield break;
			}
			// A name containing a space is rejected with the same message used for forbidden
			// words.
			if (nameText_.text.Contains(" "))
			{
				CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("输入内容包含不文明字符或不能识别符号")), "");
				yield break;
			}
			var isAllowed = true;
			// The name is blocked if any entry of the forbidden-name table appears anywhere in it
			// as a substring.
			var names = PRIVORAEntityFactory.createBySource<PRIVORAForbidClubName>();
			for (int i = 0, iMax = names.Length; i < iMax; i++)
			{
				if (nameText_.text.Contains(names[i].character))
				{
					isAllowed = false;
					break;
				}
			}
			if (isAllowed)
			{
				var clubInfoWrapper = new PRIVORAClubInfoWrapper();
				// The original text is sent, not the asterisk-counted copy.
				clubInfoWrapper.changeName = nameText_.text;
				yield return StartCoroutine(clubInfoWrapper.sync());
				if (clubInfoWrapper.hasServerError)
				{
					yield break;
				}
				clubInfoWrapper.syncToMemory();
				//修改俱乐部名字后需要改变转发页面中的名字
				var shareLogo = transform.parent.GetComponentInChildren<PRIVORAShareBoard>();
				if (null != shareLogo)
				{
					shareLogo.resetName(nameText_.text);
				}
				// The dialog closes only after the server accepted the rename.
				UIDFCExtend.PRIVORAClose(transform, true);
			}
			else
			{
				CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("输入内容包含不文明字符或不能识别符号")), "");
			}
		}
		else
		{
		    CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond,"钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
		}	
		yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Set while a random click is being handled, so overlapping clicks exit at once instead of
    /// advancing hitNumber during a refetch.
    /// </summary>
    bool busy;
    protected void randomButtonClick()
    {
        StartCoroutine(OnRandomButtonClick());
    }

    protected IEnumerator OnRandomButtonClick()
    {
        if (busy) { yield break; }
        busy = true;       
        // Until the first list has arrived, a click does nothing.
        if (checkoutClubNameWrapper.arrClubName != null)
        {
            CMM.current.playSoundEffect("Audio/randomName");
            nameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];            
            inputText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];  
            hitNumber += 1;
            // With a 20-name list, the twentieth click brings hitNumber to 20, which triggers a
            // new fetch.
            if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
            {                
                // The list is cleared first, so clicks made during the fetch find no list.
                checkoutClubNameWrapper.arrClubName = null;                
                var randomNames = PRIVORAEntityFactory.createBySource<PRIVORARandomName>();
                var prefix = randomNames.Where(a => a.type == 1).ToArray();
                var suffix = randomNames.Where(a => a.type == 2).ToArray();
                var arr = new string[20];
                for (int i = 0; i < 20; i++)
                {
                    var _prefix = prefix[UnityEngine.Random.Range(0, prefix.Length - 1)].word;
                    var _suffix = suffix[UnityEngine.Random.Range(0, suffix.Length - 1)].word;
                    var clubName = _prefix + _suffix;
                    arr[i] = clubName;
                }
                checkoutClubNameWrapper.randomNames = arr;

                yield return StartCoroutine(checkoutClubNameWrapper.sync());
                if (checkoutClubNameWrapper.hasServerError)
                {
                    yield break;
                }
                checkoutClubNameWrapper.syncToMemory();
                hitNumber = 0;
            }
        }
        busy = false;
        yield return new WaitForEndOfFrame();

    }
}
