/*
 * Shows the players of a lineup as posed 3D models in fixed slots. setInfo stores the card ids and
 * team data, then starts reCapture. reCapture waits until DFCGM.current.PRIVORAPlayerClub is set,
 * then builds one prefab per slot from its card, parents it to the slot and sets its pose. After
 * setInfo has run once, each OnEnable rebuilds the models. changeDressing re-skins the slots
 * without rebuilding them. cardIds must hold at least as many entries as shareBallers_.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAShare3D : MonoBehaviour
{
    /// <summary>
    /// Stays true until setInfo runs, so OnEnable does not start a rebuild before any card ids
    /// exist.
    /// </summary>
    private bool b_flagOfLoad = true;

    [SerializeField]
    protected PRIVORAShareBaller[] shareBallers_;

    [SerializeField]
    protected Animator animator;

    private void OnEnable()
    {
        if (!b_flagOfLoad)
            StartCoroutine(reCapture());
    }

    private int[] cardIds;
    private PRIVORATeamData teamData_;

    public void changeDressing(int jerseyId)
    {
        teamData_.jerseyId = jerseyId;
        for (int i = 0; i < shareBallers_.Length; i++)
        {
            PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(cardIds[i]);

            // Uses PRIVORAPlayerClub, not teamData_, so the jersey set above only shows if both
            // refer to the same data.
            DFCGM.current.changeModel(shareBallers_[i].gameObject, card.resId, DFCGM.current.PRIVORAPlayerClub, 1,
                i == 0, true);
        }
    }

    private void loadData(GameObject ballerModel, PRIVORACard card, bool isGoalKeeper, bool isCaptain)
    {
        // Only cards with godModel "0" get the team model, but every card is still scaled below.
        if (card.godModel.Equals("0"))
            DFCGM.current.changeModel(ballerModel, card.resId, teamData_, 1, isGoalKeeper, isCaptain);

        var scl = 1.0f;
        // Height 190 gives offset 10 and scale 1 + 10*0.5/180 ≈ 1.028; height 200 would give
        // 1.056, capped at 1.05, so scale stays in 0.95–1.05.
        var offset = PRIVORAEntityFactory.create<PRIVORACard>(card.id).height - 180f;
        if (offset > 0)
            scl += Mathf.Min(0.05f, offset * 0.5f / 180f);
        else
            scl -= Mathf.Min(0.05f, -offset * 0.5f / 180f);
        ballerModel.transform.localScale = new Vector3(scl, scl, scl);
    }

    private IEnumerator reCapture()
    {
        while (true)
        {
            // Checks once per frame until the club data is available.
            yield return new WaitForEndOfFrame();
            if (DFCGM.current.PRIVORAPlayerClub != null)
                break;
        }

        GameObject g = null;
        for (int i = 0; i < shareBallers_.Length; i++)
        {
            PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(cardIds[i]);
            // Clears the slot first, so repeated enables do not stack models.
            shareBallers_[i].transform.PRIVORARemoveAllChildrenImmediate();
            if (card.godModel.Equals("0"))
            {
                if (i == 0)
                    g = Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORAMain3DPoserGoalKeeper"));
                else
                    g = Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORAMain3DPoserBaller"));

                loadData(g, card, i == 0, card.id == teamData_.lineup.captainCardId);
            }
            else
            {
                g = Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/" + card.godModel + "Info3D"));
                g.GetComponent<Animator>().runtimeAnimatorController = animator.runtimeAnimatorController;

                g.transform.localPosition = Vector3.zero;
                g.transform.localRotation = Quaternion.Euler(Vector3.zero);
                foreach (Transform child in g.GetComponentsInChildren<Transform>())
                {
                    child.gameObject.layer = LayerMask.NameToLayer("3DCore");
                }

                loadData(g, card, false, false);
            }
            g.transform.SetParent(shareBallers_[i].transform, false);
            // Pose numbers are 1-based slot indices, so slot 0 gets pose 1.
            g.GetComponent<Animator>().SetInteger("pose", i + 1);
        }

        yield return new WaitForEndOfFrame();
    }

    public void setInfo(int[] cardIds, PRIVORATeamData teamData)
    {
        this.cardIds = cardIds;
        teamData_ = teamData;
        b_flagOfLoad = false;
        StartCoroutine(reCapture());
    }
}
