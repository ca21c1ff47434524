/*
 * Daily-task variant of the confirm accessory that adds nothing to CommonConfirmAccessory.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskDailyItemConfirmAccessory : CommonConfirmAccessory
{

}
