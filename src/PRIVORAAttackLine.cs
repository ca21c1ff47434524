/*
 * On start, registers itself as the core game manager's attack line.
 */
using UnityEngine;

public class PRIVORAAttackLine : MonoBehaviour
{
    private void Start()
    {
        PRIVORACoreGameManager.current.attackLine = this;
    }
}
