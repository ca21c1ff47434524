/*
 * Shows one mail entry in a list and opens a detail view when it is tapped. loadData copies a
 * PRIVORAMail into the row's icons, title, sender, date and read marker, and the first accessory's
 * class type decides which badge images are shown. The mail is kept in mail_, so the button
 * listener added in Awake can hand it to a confirmation view later. Until loadData has run, a tap
 * plays its sound and opens nothing. Titles are cut to a fixed character count, and two helpers
 * measure text in pixels using the title font.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASysMailItem : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image soulStoneAvatar_;
    [SerializeField]
    protected Image readAvatar_;
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text sendNameText_;
    [SerializeField]
    protected Text sendTimeText_;
    [SerializeField]
    protected Button mailItemButton_;
    /// <summary>
    /// Set by loadData and read by OnMailItemClick; while it is null the click coroutine exits at
    /// once.
    /// </summary>
    protected PRIVORAMail mail_;

    /// <summary>
    /// Default pixel budget for StripLength.
    /// </summary>
    private const int MAX_WIDTH = 200;

    void Awake() 
    {
        // Registered once per object, so each tap runs click exactly once.
        mailItemButton_.onClick.AddListener( () =>{
            click();
        });
    }

    public void loadData(PRIVORAMail mail )
    {
        mail_ = mail;
        // Mail types 2 and 3 start with a society icon; a card, currency or item accessory below
        // replaces it.
        if (mail.type == 2 || mail.type == 3)
        {
            itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(mail.societyResId);
        }
        // Only the first accessory decides the badges; with none, all three badge images are
        // hidden.
        if (mail.accessory != null && mail.accessory.Length >= 1)
        {
            PRIVORAAccessory accessory = mail.accessory[0];
            PRIVORAClassType type = accessory.type;
            if (type == PRIVORAClassType.Card)
            {
                // Finds the card definition by id among the cards built from source data.
                PRIVORACard card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == accessory.id);
                itemAvatar_.sprite = CMM.current.ui.createSprite(type, card.resId);
                // The ability value becomes the index into the NewItemColor sprites, so the frame
                // colour follows the card's ability rather than a stored quality id.
                int fFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, fFIFAAbility);
                debirsAvatar_.gameObject.SetActive(false);
                soulStoneAvatar_.gameObject.SetActive(false);
            }
            else if (type == PRIVORAClassType.Money ||
                     type == PRIVORAClassType.Diamond ||
                     type == PRIVORAClassType.TacticsMoney ||
                     type == PRIVORAClassType.QualifyScore ||
                     type == PRIVORAClassType.DoubleScore ||
                     type == PRIVORAClassType.ClubExp ||
                     type == PRIVORAClassType.Energy ||
                     type == PRIVORAClassType.PopularityNumbers ||
                     type == PRIVORAClassType.LeagueCount ||
                     type == PRIVORAClassType.SocietyCount ||
                     type == PRIVORAClassType.ExpeditionMoney ||
                     type == PRIVORAClassType.VIPExp ||
                     type == PRIVORAClassType.GoldenAwardsCount ||
                     type == PRIVORAClassType.SocietyReputationPoints ||
                     type == PRIVORAClassType.SocietyMoney
                     )
            {
                // Currency-like rewards get an icon chosen by type alone. Here and in the
                // no-accessory branch qualityAvatar_ is hidden, and no branch shows it again.
                itemAvatar_.sprite = CMM.current.ui.createSprite(type);
                debirsAvatar_.gameObject.SetActive(false);
                soulStoneAvatar_.gameObject.SetActive(false);
                qualityAvatar_.gameObject.SetActive(false);
            }
            else if(type == PRIVORAClassType.PRIVORACardSoulStone || 
                    type == PRIVORAClassType.PRIVORAConsumeItem || 
                    type == PRIVORAClassType.PRIVORAConsumeItemDebris || 
                    type == PRIVORAClassType.PRIVORADesignScroll || 
                    type == PRIVORAClassType.PRIVORADesignScrollDebris || 
                    type == PRIVORAClassType.PRIVORAFreeArmorDebris ||
                    type == PRIVORAClassType.FreeArmorMaterial)
            {
                // The as cast yields null if the entity is not a PRIVORAItem, which would throw on the
                // next line.
                PRIVORAItem poli = PRIVORAEntityFactory.create(type, accessory.id) as PRIVORAItem;
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, poli.qualityId);
                // Uses the entity's own type and resource id rather than the accessory's.
                itemAvatar_.sprite = CMM.current.ui.createSprite(poli.type, poli.resId);
                // The debris frame sprite is set for every item type but shown only for the three
                // debris types.
                debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, poli.qualityId);
                if (type == PRIVORAClassType.PRIVORAConsumeItemDebris ||
                   type == PRIVORAClassType.PRIVORADesignScrollDebris ||
                    type == PRIVORAClassType.PRIVORAFreeArmorDebris)
                {
                    debirsAvatar_.gameObject.SetActive(true);
                    // type cannot be PRIVORACardSoulStone inside this debris-only block, so this check
                    // never passes.
                    if (type == PRIVORAClassType.PRIVORACardSoulStone )
                    {
                        if (poli.id == 99999)
                        {
                            debirsAvatar_.gameObject.SetActive(false);
                            soulStoneAvatar_.gameObject.SetActive(false);
                        }
                    }
                    // For consumable debris the soul stone badge is hidden; for the other two
                    // debris types it keeps whatever state it had.
                    if (type == PRIVORAClassType.PRIVORAConsumeItemDebris)
                    {
                      debirsAvatar_.gameObject.SetActive(true);
                      soulStoneAvatar_.gameObject.SetActive(false); 
                    }
                }
                else
                {
                    debirsAvatar_.gameObject.SetActive(false);
                    soulStoneAvatar_.gameObject.SetActive(false);    
                }
            }
            else
            {
                // Other accessory types only hide the two badges; the item icon and quality frame
                // keep their earlier sprites.
                debirsAvatar_.gameObject.SetActive(false);
                soulStoneAvatar_.gameObject.SetActive(false);
            }
        }
        else
        {
            qualityAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
        }
        // Type 0 shows the title, type 3 shows the title only when it is non-null (otherwise the
        // old text stays), and every other type shows the content.
        if (mail.type == 0)
        {
            titleText_.text = checkTitle(mail.title_);
        }
        else if(mail.type ==3)
        {
            if (mail.title_ != null)
            {
                titleText_.text = checkTitle(mail.title_);
            }
        }
        else
        {
            titleText_.text = checkTitle(mail.content_);
        }
        sendNameText_.text = mail.sendName_;
        // Only the date is shown; the time of day is dropped.
        sendTimeText_.text = mail.sendTime.ToString( "yyyy-MM-dd" );
        if (mail.state == PRIVORAMailState.Read)
        {
            readAvatar_.gameObject.SetActive(true);
        }
        else
        {
            readAvatar_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Character limit used by checkTitle.
    /// </summary>
    private int maxLength = 7;

    /// <summary>
    /// Keeps the first maxLength UTF-16 chars and appends "...". For example, "ABCDEFGHIJ" (10
    /// chars) becomes "ABCDEFG...", while a title of 7 chars or fewer comes back unchanged.
    /// </summary>
    private string checkTitle(string title)
    {
        string str = "";
        char[] titlechar = title.ToCharArray();
        if (titlechar.Length > maxLength)
        {
            int n = 0;//用来检查添加了几个字母
            StringBuilder sb = new StringBuilder();
            foreach (char n2 in titlechar)
            {
                sb.Append(n2);
                n++;
                if (n >= maxLength)
                {
                    sb.Append("...");
                    break;
                }
            }
            str = sb.ToString();
        }
        else
        {
            str = title;
        }
        return str;
    }

    /// <summary>
    /// Returns the longest prefix whose summed glyph widths fit maxWidth, with no ellipsis. A char
    /// that crosses the limit is kept only if its overshoot is no larger than the gap that was
    /// left. With maxWidth 200 and 190 used, a 16-wide char reaches 206, and since the overshoot of
    /// 6 is within the gap of 10 it is kept. A 24-wide char reaches 214, the overshoot of 14
    /// exceeds 10, and it is dropped.
    /// </summary>
    private string StripLength(string input, int maxWidth = MAX_WIDTH)
    {
        int currentLength = 0;
        var font = titleText_.font;
        // The glyphs must be in the font texture at this size before GetCharacterInfo can report
        // their widths.
        font.RequestCharactersInTexture(input, titleText_.fontSize, titleText_.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        var chars = input.ToCharArray();
        int ii;
        for (ii = 0; ii < chars.Length; ii++)
        {
            font.GetCharacterInfo(chars[ii], out characterInfo,titleText_.fontSize);
            // Widths are truncated to int, so the running total can fall slightly below the
            // rendered width.
            int charWidth = currentLength + (int)characterInfo.width;
            if (charWidth > maxWidth)
            {
                if ((Mathf.Abs(charWidth - maxWidth)) > (Mathf.Abs(maxWidth - currentLength)))
                {
                    break;
                }
                else
                {
                    currentLength = charWidth;
                    // Advancing ii makes the Substring below include the char that was just
                    // accepted.
                    ii++;
                    break;
                }
            }
            else
            {
                currentLength += (int)characterInfo.width;
            }
        }
        return input.Substring(0, ii);
    }

    /// <summary>
    /// Sums the truncated glyph widths of the whole message at the title font size, as in
    /// StripLength but without any limit.
    /// </summary>
    int CalculateLengthOfText(string message)
    {
        int totalLength = 0;

        var font = titleText_.font;

        font.RequestCharactersInTexture(message, titleText_.fontSize, titleText_.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        foreach (char c in message.ToCharArray())
        {
            font.GetCharacterInfo(c, out characterInfo, titleText_.fontSize);
            totalLength += (int)characterInfo.width;
        }

        return totalLength;
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opening the view runs as a coroutine, after the click sound.
        StartCoroutine(OnMailItemClick());
    }

    protected IEnumerator OnMailItemClick()
    {
        if (mail_ == null)
        {
            yield break;
        }
        // Opens a PRIVORASysMailItemConfirm view from the Mail prefab folder and passes it the
        // stored mail. The wait that follows only ends the coroutine at frame end.
        CMM.current.ui.showPRIVORAScale<PRIVORASysMailItemConfirm>("Prefabs/UI/Mail/").loadData(mail_);
        yield return new WaitForEndOfFrame(); 
    }
}
