/*
 * Second-half start screen that reuses FirstHalfStart unchanged.
 */
using UnityEngine;
public class SecondHalfStart : FirstHalfStart {

}
