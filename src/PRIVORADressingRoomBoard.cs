/*
 * Dressing-room screen where the player cycles through the club's owned jerseys on a 3D footballer
 * model. Start wires the buttons, saves and brightens the scene's ambient light, finds the current
 * jersey's index, picks a card from owned props, builds the matching outfield or goalkeeper model
 * and fills the labels. Forward and back clicks move the index with wrap-around, write the new
 * jersey id into the club state, send it to the server in the background and re-apply the model.
 * closeClick restores the saved ambient light before closing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PRIVORADressingRoomBoard : PRIVORAMaskBehaviour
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

    [SerializeField]
    protected Transform baller3D_;

    public GameObject real3DBallerObj_;
    public GameObject real3DGoalKeeperObj_;



    private GameObject current3DObj_;
    /// <summary>
    /// Captured in Start and put back by closeClick.
    /// </summary>
    private Color oldColor;

    /// <summary>
    /// Resource id of the selected jersey, used for the badge sprite in loadInfo.
    /// </summary>
    private int currentResId_;
    /// <summary>
    /// Zero-based index of the selected jersey in the club's cloth list.
    /// </summary>
    private int tmpIdUseForBadge_;
    /// <summary>
    /// Index of the displayed card in lineupCards_, wrapped by changeCard.
    /// </summary>
    private int currentIndex_ = 0;

    private PRIVORACard[] lineupCards_;

    public PRIVORACard card;

    private void Awake()
    {

        if (CMM.current.getDebugState())
            teamLogoText_.gameObject.SetActive(false);
    }

    private void Start()
    {
        goForwardButton_.onClick.AddListener(goForwardClick);

        goBackButton_.onClick.AddListener(goBackClick);

        changeCardButton_.onClick.AddListener(changeCard);

        closeButton_.onClick.AddListener(closeClick);

        oldColor = (Color)RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(0.9254902f, 0.9254902f, 0.9254902f);

        // No break: if the current jersey id appears more than once the last index wins; if it
        // never appears, index and resource id keep their defaults.
        for (int i = 0, _count = DFCGM.current.PRIVORAPlayerClub.cloths.Length; i < _count; ++i)
        {
            UnityEngine.Debug.Log(i + "cloths=" + DFCGM.current.PRIVORAPlayerClub.cloths[i]);
            if (DFCGM.current.PRIVORAPlayerClub.jerseyId == DFCGM.current.PRIVORAPlayerClub.cloths[i])
            {
                var _jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>((DFCGM.current.PRIVORAPlayerClub.cloths[i]));
                tmpIdUseForBadge_ = i;
                currentResId_ = _jersey.resId;
            }
        }

        // Candidates are core game props the club holds at least one of; each maps to a card
        // through transferCard.
        PRIVORAItem[] _items = DFCGM.current.PRIVORAPlayerClub.items.Where(a => a.type == PRIVORAClassType.PRIVORACoreGameProp && a.number > 0 && (a.id > 1070000 || a.id > 1080000)).ToArray();
        if (_items.Length == 0)
        {
            card = PRIVORAEntityFactory.create<PRIVORACard>(170);
        }
        else
        {
            int _cardId = 0;

            PRIVORAItem[] _items7 = _items.Where(a => a.qualityId == 7).ToArray();

            // Quality 7 props are preferred; int Random.Range excludes its upper bound, so any
            // element can be picked.
            if (_items7.Length != 0)
            {
                int _pId = _items7[(int)UnityEngine.Random.Range(0, _items7.Length)].id;
                _cardId = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(_pId).transferCard;
            }
            else
            {
                PRIVORAItem[] _items6 = _items.Where(a => a.qualityId == 6).ToArray();
                int _pId = (_items6.Length != 0 ? _items6 : _items)[(int)UnityEngine.Random.Range(0, _items6.Length)].id;
                _cardId = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(_pId).transferCard;

            }

            card = PRIVORAEntityFactory.create<PRIVORACard>(_cardId);
        }

        // Must run before changeModel so current3DObj_ is set; the goalkeeper flag is read from
        // which object it chose.
        setCurrent3DObj(card);

        DFCGM.current.changeModel(current3DObj_, card.resId, DFCGM.current.PRIVORAPlayerClub, 1, current3DObj_ == real3DGoalKeeperObj_, true);


        loadInfo();
    }

    private void loadInfo()
    {
        teamLogoIcon_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(currentResId_);
        var _jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>((DFCGM.current.PRIVORAPlayerClub.cloths[tmpIdUseForBadge_]));
        teamLogoText_.text = _jersey.name;

        // isMain 1 shows the home label, 2 the guest label; any other value leaves both labels as
        // they were.
        if (_jersey.isMain == 1)
        {
            homeText_.gameObject.SetActive(true);
            guestText_.gameObject.SetActive(false);
        }
        else if (_jersey.isMain == 2)
        {
            homeText_.gameObject.SetActive(false);
            guestText_.gameObject.SetActive(true);
        }

        // One-based display, e.g. index 0 of 4 jerseys reads "1/4".
        numberCount_.text = (tmpIdUseForBadge_ + 1) + "/" + DFCGM.current.PRIVORAPlayerClub.cloths.Length;
    }

    private void goForwardClick()
    {
        // A single jersey leaves nothing to switch to, so only a warning plays and no request is
        // sent.
        if (DFCGM.current.PRIVORAPlayerClub.cloths.Length == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多球衣！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }


        CMM.current.playSoundEffect("Audio/hitButton");

        // Wraps: with 4 jerseys index 3 becomes 0, otherwise index+1.
        if (tmpIdUseForBadge_ < DFCGM.current.PRIVORAPlayerClub.cloths.Length - 1)
        {
            tmpIdUseForBadge_++;
        }
        else if (tmpIdUseForBadge_ == DFCGM.current.PRIVORAPlayerClub.cloths.Length - 1)
        {
            tmpIdUseForBadge_ = 0;
        }

        // No click guard here, so each click starts its own request; the local jersey id is set
        // right away.
        StartCoroutine(requestClothId(DFCGM.current.PRIVORAPlayerClub.cloths[tmpIdUseForBadge_]));
        var _jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>((DFCGM.current.PRIVORAPlayerClub.cloths[tmpIdUseForBadge_]));
        currentResId_ = _jersey.resId;
        DFCGM.current.PRIVORAPlayerClub.jerseyId = _jersey.id;
        loadInfo();
        changeDressing();
    }

    private void goBackClick()
    {
        if (DFCGM.current.PRIVORAPlayerClub.cloths.Length == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多球衣！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }


        CMM.current.playSoundEffect("Audio/hitButton");

        // Wraps: with 4 jerseys index 0 becomes 3, otherwise index-1.
        if (tmpIdUseForBadge_ > 0 && (DFCGM.current.PRIVORAPlayerClub.cloths.Length - 1) != 0)
        {
            tmpIdUseForBadge_--;
        }
        else if (tmpIdUseForBadge_ == 0)
        {
            tmpIdUseForBadge_ = DFCGM.current.PRIVORAPlayerClub.cloths.Length - 1;
        }

        StartCoroutine(requestClothId(DFCGM.current.PRIVORAPlayerClub.cloths[tmpIdUseForBadge_]));

        var _jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>((DFCGM.current.PRIVORAPlayerClub.cloths[tmpIdUseForBadge_]));
        currentResId_ = _jersey.resId;
        DFCGM.current.PRIVORAPlayerClub.jerseyId = _jersey.id;
        loadInfo();
        changeDressing();
    }

    private IEnumerator requestClothId(int clothId)
    {
        PRIVORAReviseClothIdWrapper _wrapper = new PRIVORAReviseClothIdWrapper();
        _wrapper.clothId = clothId;
        yield return StartCoroutine(_wrapper.sync());
        // On server error the local state stays as the click set it; only a successful reply is
        // synced to memory.
        if (_wrapper.hasServerError)
            yield break;
        _wrapper.syncToMemory();
    }

    private void closeClick()
    {
        RenderSettings.ambientLight = oldColor;
        transform.PRIVORAClose(true);
    }

    private void changeCard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Cycles the shown card with wrap-around, e.g. with 3 lineup cards index 2 goes to 0.
        currentIndex_++;
        if (currentIndex_ == lineupCards_.Length)
        {
            currentIndex_ = 0;
        }
        card = lineupCards_[currentIndex_];
        setCurrent3DObj(card);
        current3DObj_.SetActive(true);
        DFCGM.current.changeModel(current3DObj_, card.resId, DFCGM.current.PRIVORAPlayerClub, currentIndex_ + 1, current3DObj_ == real3DGoalKeeperObj_, DFCGM.current.PRIVORAPlayerClub.lineup.captainCardId == lineupCards_[currentIndex_].id);
        var _rotate3D = baller3D_.GetComponent<PRIVORARotate3D>();
        // setCurrent3DObj sets the rotation target only when it instantiates, so it is set here
        // for every card.
        if (card.footballerPosition1 != PRIVORACardPostion.GK)
            _rotate3D.sphereTrans_ = real3DBallerObj_.transform;
        else
            _rotate3D.sphereTrans_ = real3DGoalKeeperObj_.transform;
    }

    /// <summary>
    /// Keeps one active model: builds the outfield or goalkeeper prefab under baller3D_ when first
    /// needed and destroys the previous current object when the type switches.
    /// </summary>
    private void setCurrent3DObj(PRIVORACard card)
    {
        var _rotate3D = baller3D_.GetComponent<PRIVORARotate3D>();
        if (card.footballerPosition1 != PRIVORACardPostion.GK)
        {
            if (real3DBallerObj_ == null)
            {
                var _obj = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORADressingRoomBallerInfo3D");
                real3DBallerObj_ = Instantiate(_obj);
                real3DBallerObj_.transform.SetParent(baller3D_.transform, false);
                _rotate3D.sphereTrans_ = real3DBallerObj_.transform;
            }
            if (current3DObj_ != real3DBallerObj_)
            {
                // Once destroyed, the old object's field compares equal to null in Unity, so
                // switching back loads the prefab again.
                if (current3DObj_ != null)
                    Destroy(current3DObj_);
                current3DObj_ = real3DBallerObj_;
            }
        }
        else
        {
            if (real3DGoalKeeperObj_ == null)
            {
                var _keeper = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORADressingRoomGoalKeeperInfo3D");
                real3DGoalKeeperObj_ = Instantiate(_keeper);
                real3DGoalKeeperObj_.transform.SetParent(baller3D_.transform, false);
                _rotate3D.sphereTrans_ = real3DGoalKeeperObj_.transform;
            }
            if (current3DObj_ != real3DGoalKeeperObj_)
            {
                if (current3DObj_ != null)
                    Destroy(current3DObj_);
                current3DObj_ = real3DGoalKeeperObj_;
            }

        }
    }

    private void changeDressing()
    {
        // Re-applies the current card's model after a jersey change; the goalkeeper flag here
        // comes from the card's position.
        if (DFCGM.current.PRIVORAPlayerClub.cloths.Length != 1)
            DFCGM.current.changeModel(current3DObj_, card.resId, DFCGM.current.PRIVORAPlayerClub, currentIndex_ + 1, card.footballerPosition1 == PRIVORACardPostion.GK, true);
    }
}
