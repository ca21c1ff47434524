/*
 * Lets the player page through the club's owned jerseys and the lineup's cards in a dressing-room
 * view with a 3D model. Start finds the worn jersey's position in the club's cloth list, picks a
 * random lineup card and builds its model. The forward and back buttons step that position with
 * wrap-around, send the choice to the server and refresh the labels, while the change-card button
 * steps through the lineup. Field players and goalkeepers use separate lazily created prefabs, and
 * only one is kept as the displayed model. Ambient light is brightened on open and restored by the
 * close button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UniLinq;

public class DressingRoomBoard : CCMaskBehaviour
{
	[SerializeField]
	private Button goForwardButton_;
	[SerializeField]
	private Button goBackButton_;
	[SerializeField]
	private Image teamLogoIcon_;
	[SerializeField]
	private Text teamLogoText_;
	[SerializeField]
	private Button changeCardButton_;
	[SerializeField]
	private Text homeText_;
	[SerializeField]
	private Text guestText_;
	[SerializeField]
	private Text numberCount_;
	[SerializeField]
	private Button closeButton_;
	/// <summary>
	/// Parent of the 3D models; its CCRotate3D component is pointed at whichever model is
	/// displayed.
	/// </summary>
	[SerializeField]
	protected Transform baller3D_;

    public GameObject real3DBallerObj_;
    public GameObject real3DGoalKeeperObj_;
    //显示中的模型
    private GameObject current3DObj_;

    /// <summary>
    /// Ambient light saved in Start and put back by closeClick.
    /// </summary>
    private Color oldColor;
    private int currentResId_;//app获取的球衣图片的Id,可以通过CardJersey 里的这个id获得 
    /// <summary>
    /// Index into playerClub.cloths of the jersey shown; drives the jersey name, home/away label
    /// and the n/total counter.
    /// </summary>
    private int tmpIdUseForBadge_;
    /// <summary>
    /// Index into lineupCards_ of the card whose model is shown.
    /// </summary>
    private int currentIndex_;
    private Card[] lineupCards_;

    private void Start()
    {
        goForwardButton_.onClick.AddListener(goForwardClick);
        goBackButton_.onClick.AddListener(goBackClick);
        changeCardButton_.onClick.AddListener(changeCard);
        closeButton_.onClick.AddListener(closeClick);
        // Saved before it is overwritten so closeClick can restore the scene's lighting.
        oldColor = RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(0.9254902f, 0.9254902f, 0.9254902f);
        // Finds the worn jersey's position in the cloth list; if nothing matches, both fields keep
        // their default 0, and with duplicate ids the last match wins.
        for (int i = 0; i < GM.current.playerClub.cloths.Length; ++i)
        {
            if (GM.current.playerClub.jerseyId == GM.current.playerClub.cloths[i])
            {
                CardJersey tmpJersey = CCEntityFactory.create<CardJersey>(GM.current.playerClub.cloths[i]);
                tmpIdUseForBadge_ = i;
                currentResId_ = tmpJersey.resId;
            }
        }
        lineupCards_ = GM.current.playerClub.getLineupCards();
        // Random.Range with int bounds excludes the maximum, so the result is an index from 0 to
        // Length-1; the lineup must not be empty.
        currentIndex_ = UnityEngine.Random.Range(0, lineupCards_.Length);
        card = lineupCards_[currentIndex_];
        setCurrent3DObj(card);
        // After the club come a position number, whether the goalkeeper model is displayed, and
        // whether this card is the captain; here the position is the constant 1.
        GM.current.changeModel(current3DObj_, card.resId, GM.current.playerClub, 1,current3DObj_== real3DGoalKeeperObj_,
            GM.current.playerClub.lineup.captainCardId==lineupCards_[currentIndex_].id);
        loadInfo();
    }
    private void loadInfo()
    {
        // The sprite comes from currentResId_ while the name and home/away flag come from the
        // cloth at tmpIdUseForBadge_, so callers update both before calling.
        teamLogoIcon_.sprite = CMM.current.ui.createSprite<CardJersey>(currentResId_);
        CardJersey tmpJersey = CCEntityFactory.create<CardJersey>(GM.current.playerClub.cloths[tmpIdUseForBadge_]);
        teamLogoText_.text = tmpJersey.name;
        // isMain 1 shows the home label and 2 the away label; any other value leaves both labels
        // as they were.
        if (tmpJersey.isMain == 1)
        {
            homeText_.gameObject.SetActive(true);
            guestText_.gameObject.SetActive(false);
        }
        else if (tmpJersey.isMain == 2)
        {
            homeText_.gameObject.SetActive(false);
            guestText_.gameObject.SetActive(true);
        }
        // One-based counter, e.g. index 2 of 5 jerseys shows 3/5.
        numberCount_.text = (tmpIdUseForBadge_ + 1) + "/" + GM.current.playerClub.cloths.Length;
    }
    /// <summary>
    /// Lineup card whose model is shown; changeDressing also reads it.
    /// </summary>
    public Card card;
    private void goForwardClick()
    {
        // With a single jersey there is nothing to cycle to, so it warns and keeps the current
        // one.
        if (GM.current.playerClub.cloths.Length == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有更多球衣！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Wraps past the end: with 3 jerseys, index 2 goes to 0.
        if (tmpIdUseForBadge_ < GM.current.playerClub.cloths.Length-1)
        {
            tmpIdUseForBadge_ += 1;
        }
        else if (tmpIdUseForBadge_ == GM.current.playerClub.cloths.Length-1)
        {
            tmpIdUseForBadge_ = 0;
        }
        // The server request runs as a coroutine; the lines below update the local jersey id and
        // labels at once, without waiting for its result.
        StartCoroutine(requestClothId(GM.current.playerClub.cloths[tmpIdUseForBadge_]));
        CardJersey tmpJersey = CCEntityFactory.create<CardJersey>(GM.current.playerClub.cloths[tmpIdUseForBadge_]);
        if (tmpJersey.isMain == 1)
        {
            homeText_.gameObject.SetActive(true);
            guestText_.gameObject.SetActive(false);
        }
        else if (tmpJersey.isMain == 2)
        {
            homeText_.gameObject.SetActive(false);
            guestText_.gameObject.SetActive(true);
        }
        currentResId_ = tmpJersey.resId;
        GM.current.playerClub.jerseyId = tmpJersey.id;
        loadInfo();
        changeDressing();
    }

    private void goBackClick()
    {
        if (GM.current.playerClub.cloths.Length == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有更多球衣！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Steps back with wrap-around: with 3 jerseys, index 0 goes to 2.
        if (tmpIdUseForBadge_ > 0 && (GM.current.playerClub.cloths.Length - 1) != 0)
        {
            tmpIdUseForBadge_ -= 1;
        }
        else if (tmpIdUseForBadge_ == 0)
        {
            tmpIdUseForBadge_ = GM.current.playerClub.cloths.Length - 1;
        }
        StartCoroutine(requestClothId(GM.current.playerClub.cloths[tmpIdUseForBadge_]));
        CardJersey tmpJersey = CCEntityFactory.create<CardJersey>(GM.current.playerClub.cloths[tmpIdUseForBadge_]);
        if (tmpJersey.isMain == 1)
        {
            homeText_.gameObject.SetActive(true);
            guestText_.gameObject.SetActive(false);
        }
        else if (tmpJersey.isMain == 2)
        {
            homeText_.gameObject.SetActive(false);
            guestText_.gameObject.SetActive(true);
        }
        currentResId_ = tmpJersey.resId;
        GM.current.playerClub.jerseyId = tmpJersey.id;
        loadInfo();
        changeDressing();
    }

    /// <summary>
    /// Sends the chosen cloth id; memory is updated only if the server reports no error, otherwise
    /// nothing is written.
    /// </summary>
    private IEnumerator requestClothId(int clothId)
    {
        ReviseClothIdWrapper wrapper = new ReviseClothIdWrapper();
        wrapper.clothId = clothId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
    }
    private void closeClick()
    {
        // Restores the lighting saved in Start before closing.
        RenderSettings.ambientLight = oldColor;
        self.CCClose(true);
    }

    private void changeCard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Cycles through the lineup: with 4 cards, index 3 goes back to 0.
        currentIndex_ += 1;
        if (currentIndex_ == lineupCards_.Length)
        {
            currentIndex_ = 0;
        }
        card = lineupCards_[currentIndex_];
        setCurrent3DObj(card);
        current3DObj_.SetActive(true);
        // Unlike Start, the position passed here is the one-based lineup index.
        GM.current.changeModel(current3DObj_, card.resId, GM.current.playerClub, 
            currentIndex_ + 1, current3DObj_ == real3DGoalKeeperObj_, GM.current.playerClub.lineup.captainCardId == lineupCards_[currentIndex_].id);
        // setCurrent3DObj sets the rotation target only when it creates a model, so it is
        // reassigned here on every card change to follow the displayed model.
        CCRotate3D tmpRotate = baller3D_.GetComponent<CCRotate3D>();
        if (card.footballerPosition1 != CardPostion.GK)
        {
            tmpRotate.sphereTrans_ = real3DBallerObj_.transform;
        }
        else
        {
            tmpRotate.sphereTrans_ = real3DGoalKeeperObj_.transform;
        }
    }

    /// <summary>
    /// Chooses the field-player or goalkeeper prefab by the card's first position, creating it
    /// under baller3D_ the first time. When the displayed model changes type, the previous one is
    /// destroyed; Unity then treats its field as null, so switching back later instantiates that
    /// prefab again.
    /// </summary>
    private void setCurrent3DObj(Card card)
    {
        var renderObj = baller3D_.GetComponent<CCRotate3D>();
        //设置3d模型
        if (card.footballerPosition1 != CardPostion.GK)
        {
            if (real3DBallerObj_ == null)
            {
                GameObject ballerObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/DressingRoomBallerInfo3D");
                real3DBallerObj_ = GameObject.Instantiate(ballerObj);
                real3DBallerObj_.transform.SetParent(baller3D_.transform, false);
                renderObj.sphereTrans_ = real3DBallerObj_.transform;
            }
            if (current3DObj_ != real3DBallerObj_)
            {
                if (current3DObj_ != null)
                {
                    GameObject.Destroy(current3DObj_);
                }
                current3DObj_ = real3DBallerObj_;
            }
        }
        else
        {
            if (real3DGoalKeeperObj_ == null)
            {
                GameObject ballerObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/DressingRoomGoalKeeperInfo3D");
                real3DGoalKeeperObj_ = GameObject.Instantiate(ballerObj);
                real3DGoalKeeperObj_.transform.SetParent(baller3D_.transform, false);
                renderObj.sphereTrans_ = real3DGoalKeeperObj_.transform;
            }
            if (current3DObj_ != real3DGoalKeeperObj_)
            {
                if (current3DObj_ != null)
                {
                    GameObject.Destroy(current3DObj_);
                }
                current3DObj_ = real3DGoalKeeperObj_;
            }
        }
    }

    /// <summary>
    /// Runs only when there is more than one jersey; it passes this board's own GameObject and
    /// takes the goalkeeper flag from the card's position rather than from the displayed model.
    /// </summary>
    private void changeDressing()
    {
        if (GM.current.playerClub.cloths.Length != 1)
        {
            GM.current.changeModel(this.gameObject, card.resId, GM.current.playerClub, currentIndex_ + 1, card.footballerPosition1 == CardPostion.GK,GM.current.playerClub.lineup.captainCardId==
                lineupCards_[currentIndex_].id);
        }
    }
}
