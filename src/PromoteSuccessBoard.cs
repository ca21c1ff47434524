using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 晋升成功: the board shown when a training step has been passed, with the value reached.
/// </summary>
public class PromoteSuccessBoard : MonoBehaviour
{
    [SerializeField]
    private Text value_;

    public void loadData(int value)
    {
        value_.text = value.ToString();
    }
}
