/*
 * Declares a pass behaviour that adds nothing to what PassAI already provides.
 */
using UnityEngine;

public class PassOneHitAI : PassAI
{

}
