/*
 * Stages a cup victory scene: it hides both match teams and any object named FootballField, then
 * starts two looping sound clips. It dresses the child MainBaller models from the player club's
 * team A lineup and sets each model's pose. It swaps the heads of extra models using a fixed list
 * of card ids, and shows the club badge and name on the UI and on two mesh materials. A click then
 * opens a speech dialog.
 */
using System.Collections;

using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class GuideYongCupWin : GuideMatch
{
    private Color oldColor;

    [SerializeField] protected Image image_;
    [SerializeField] protected Text nameText_;

    [SerializeField] protected MeshRenderer clubImg1_;
    [SerializeField] protected MeshRenderer clubImg2_;

    /// <summary>
    /// Models whose heads are swapped in Start; element i uses cardIds[i], so this array must not
    /// hold more entries than that 15-id list.
    /// </summary>
    [SerializeField] protected GameObject[] xiZhuangs_;

    private void Start()
    {
        CoreGameManager.current.teamA.gameObject.SetActive(false);
        CoreGameManager.current.teamB.gameObject.SetActive(false);

        GameObject footballField = GameObject.Find("FootballField");
        if (footballField != null)
        {
            footballField.gameObject.SetActive(false);
        }

        this.changeDressing();

        // Two separate backup channels each loop their own clip at full volume, so both play
        // together; nothing in this class stops them.
        CMM.current.playSoundEffectBackup4("Audio/youngCupWin1");
        CMM.current.soundEffectBackup4.loop = true;
        CMM.current.soundEffectBackup4.volume = 1;
        CMM.current.soundEffectBackup4.Play();

        CMM.current.playSoundEffectBackup3("Audio/youngCupWin2");
        CMM.current.soundEffectBackup3.loop = true;
        CMM.current.soundEffectBackup3.volume = 1;
        CMM.current.soundEffectBackup3.Play();

        // Baller i is paired with lineup card i. The first baller is dressed as goalkeeper, and a
        // baller whose card id equals the lineup's captain card id is dressed as captain. Pose
        // values start at 1, so the third baller gets pose 3.
        MainBaller[] ballers = this.GetComponentsInChildren<MainBaller>();
        Card[] cards = GM.current.playerClub.getTeamALineupCards();

        for (int i = 0; i < ballers.Length; i++)
        {
            GameObject ballerObject = ballers[i].gameObject;
            this.loadBallerData(ballerObject, cards[i], i == 0, cards[i].id == GM.current.playerClub.lineup.captainCardId);
            ballerObject.GetComponent<Animator>().SetInteger("pose", i + 1);
        }

        int[] cardIds = new int[] { 141, 149, 175, 224, 187, 229, 264, 322, 285, 251, 319, 264, 208, 175, 118 };
        for (int i = 0, length = xiZhuangs_.Length; i < length; i++)
        {
            GM.current.changeModelHead(xiZhuangs_[i], CCEntityFactory.create<Card>(cardIds[i]).resId);
        }

        // One badge lookup supplies the resId for both the UI sprite and the texture on the two
        // mesh materials.
        ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        image_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        nameText_.text = GM.current.playerClub.name;

        // Renderer.materials returns this renderer's own material instances, so setting the first
        // one's texture changes only this renderer.
        clubImg1_.materials[0].mainTexture = CMM.current.ui.createTexture2D<ClubTextrue>(logo.resId);
        clubImg2_.materials[0].mainTexture = CMM.current.ui.createTexture2D<ClubTextrue>(logo.resId);
    }

    /// <summary>
    /// The iterator has to go through StartCoroutine; calling OnHandPosClick on its own would not
    /// run its body.
    /// </summary>
    protected override void click()
    {
        StartCoroutine(this.OnHandPosClick());
    }
    /// <summary>
    /// 用手触摸出现的
    /// </summary>
    protected override IEnumerator OnHandPosClick()
    {
        // Shows the speech dialog, passes it the message and 595, lights it with setLight, then
        // waits one end of frame.
        var dlg = CMM.current.ui.show<GuideShowContextSpeak>();
        dlg.showMessage("Boss太棒啦！我们是冠军！快去领赞助商送给我们的冠军大礼包吧！", 595);
        dlg.setLight();
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// 载入球员相关信息
    /// </summary>
    /// <param name="ballerModel">Object.</param>
    /// <param name="card">Card.</param>
    /// <param name="isGoalKeeper">If set to <c>true</c> is goal keeper.</param>
    /// <param name="isCaptain">If set to <c>true</c> is captain.</param>
    private void loadBallerData(GameObject ballerModel, Card card, bool isGoalKeeper, bool isCaptain)
    {
        // Applies the card's resource to the model, with the player club as team data and the
        // goalkeeper and captain flags chosen by the caller.
        GM.current.changeModel(ballerModel, card.resId, (TeamData)GM.current.playerClub, 1, isGoalKeeper, isCaptain);

        float scale = 1f;
        float diff = GM.current.playerClub.cards.FirstOrDefault(a => a.id == card.id).height - 180;
        if (diff > 0f)
        {
            scale += Mathf.Min(0.05f, diff * 0.5f / 180);
        }
        else
        {
            scale -= Mathf.Min(0.05f, -diff * 0.5f / 180);
        }
    }
}
