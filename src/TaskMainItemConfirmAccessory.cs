/*
 * Adds nothing to CommonConfirmAccessory; every behaviour is inherited.
 */
using UnityEngine;

public class TaskMainItemConfirmAccessory : CommonConfirmAccessory
{
}
