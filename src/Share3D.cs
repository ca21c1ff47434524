/*
 * Builds 3D player models for a share view, one under each ShareBaller slot. setInfo stores the
 * cards and team data, clears the flag that blocks loading, and starts reCapture. After that,
 * OnEnable rebuilds the models again. reCapture places either a standard poser prefab, dressed
 * through changeModel, or a card-specific prefab in each slot. It scales each model by card height
 * in loadData and sets its pose.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Share3D : MonoBehaviour
{
    [SerializeField]
    protected ShareBaller[] shareBallers_;

    [SerializeField]
    protected Animator animator;

    /// <summary>
    /// 卡牌
    /// </summary>
    private Card[] cards_;

    /// <summary>
    /// 球队信息
    /// </summary>
    private TeamData teamData_;


    void OnEnable()
    {
        // The flag stays true until setInfo runs, so enabling the object before cards_ is set does
        // not start a rebuild.
        if (!b_flagOfLoad)
            StartCoroutine(reCapture());
    }

    IEnumerator reCapture()
    {
        while(GM.current.playerClub==null)
            yield return new WaitForEndOfFrame();
        // The loop indexes cards_ with the slot index, so cards_ needs at least as many entries as
        // there are slots.
        for(int i = 0; i < shareBallers_.Length; i++)
        {
            // Clears the slot first, so repeated runs replace the model instead of stacking a new
            // one on top.
            UIExtend.CCRemoveAllChildrenImmediate(shareBallers_[i].transform);
            GameObject go;
            // A godModel of "0" selects the standard poser, and slot 0 always gets the goalkeeper
            // prefab.
            if (cards_[i].godModel.Equals("0"))
            {
                //2. 加载球员模型资源
                if (i == 0)
                    go = Instantiate(ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/Main3DPoserGoalKeeper")) as GameObject; //守门员
                else
                    go = Instantiate(ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/Main3DPoserBaller")) as GameObject;
                loadData(go, cards_[i], i == 0, cards_[i].id==teamData_.lineup.captainCardId);
            }
            else
            {
                go = Instantiate(ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/" + cards_[i].godModel + "Info3D")) as GameObject;
                // Gives the card-specific prefab this component's animator controller, which later
                // receives the pose value.
                go.GetComponent<Animator>().runtimeAnimatorController = animator.runtimeAnimatorController;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.Euler(Vector3.zero);
                foreach(var item in go.GetComponentsInChildren<Transform>())
                {
                    // Puts the whole instantiated hierarchy on the "3DCore" layer, not just its
                    // root.
                    item.gameObject.layer = LayerMask.NameToLayer("3DCore");
                }
                loadData(go, cards_[i],false, false);
            }
            go.transform.SetParent(shareBallers_[i].transform, false);
            // Slot i gets pose i + 1, so the first slot uses pose 1.
            go.GetComponent<Animator>().SetInteger("pose", i + 1);
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 根据人物模型设计不同大小的放大系数
    /// </summary>
    /// <param name="ballerModel"></param>
    private void loadData(GameObject ballerModel,Card card, bool isGoalKeeper, bool isCaptain)
    {
        if (card.godModel.Equals("0"))
            GM.current.changeModel(ballerModel, card.resId, teamData_, 1, isGoalKeeper, isCaptain);
        float tmp = 1.0f ;
        // Example: a height of 190 gives 10, and 10 × 0.5 / 180 ≈ 0.028, so the scale is about
        // 1.028. A height of 200 gives about 0.056, which is capped to 0.05, so the scale is 1.05.
        // The scale always stays between 0.95 and 1.05.
        float tmp1 = CCEntityFactory.create<Card>(GM.current.playerClub.GetNormalIdByCardId(card.id)).height - 180.0f;//控制的equipId不会<0,所以用height直接也是差值
        if (tmp1 > 0.0f)
            tmp += Mathf.Min(0.05f , tmp1 * 0.5f / 180.0f);
        else
            tmp -= Mathf.Min(0.05f,-tmp1*0.5f/ 180.0f);

        ballerModel.transform.localScale = new Vector3(tmp, tmp, tmp);
    }

    private bool b_flagOfLoad = true;
    public void setInfo(Card[] cards, TeamData teamData)
    {
        cards_ = cards;
        teamData_ = teamData;
        b_flagOfLoad = false;
        StartCoroutine(reCapture());
    }
}
