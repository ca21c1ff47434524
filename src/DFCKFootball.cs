/*
 * Declares an empty subclass of CCKinetic that adds no members of its own.
 */
using UnityEngine;

public class DFCKFootball : CCKinetic
{
}
