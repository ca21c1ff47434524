/*
 * Calls needGuide with 5104 on the player club whenever this component is enabled.
 */
using UnityEngine;

public class ChangeBackgroundImage: MonoBehaviour
{
    //渲染组件
    [SerializeField]
    protected  MeshRenderer meshRender_;


    void OnEnable()
    {
        GM.current.playerClub.needGuide(5104);
    }
}
