/*
 * A board component whose Start and Update do nothing.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;

public class GameOverRemindBoard : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
