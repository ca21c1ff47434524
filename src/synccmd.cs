using UnityEngine;

//同步游戏命令
public class synccmd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Reads the joystick state and the selected baller's index, but nothing is sent or changed.
    /// </summary>
    public void btnclick(JoyState state)
    {
        EightDirections soft = CoreGameManager.current.eightDirection;
        var selectedball = CoreGameManager.current.selectedBaller;//获取当前选中球
        int selectindex;

        // Index is only read when a baller is selected.
        if (selectedball)
            selectindex = selectedball.index;
    }
}
