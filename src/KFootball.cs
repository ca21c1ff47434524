/*
 * A kinetic football type that adds nothing to its CCKinetic base.
 */
using UnityEngine;


public class KFootball : CCKinetic
{
}
