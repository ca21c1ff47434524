/*
 * Subclass of CCMaskBehaviour that adds no members of its own.
 */
using UnityEngine;


public class SellBoard : CCMaskBehaviour{
}
