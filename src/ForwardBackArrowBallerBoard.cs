/*
 * Adds nothing to ForwardBackArrowBoard and reuses its back and forward buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForwardBackArrowBallerBoard : ForwardBackArrowBoard
{

}
