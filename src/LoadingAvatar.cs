/*
 * Empty MonoBehaviour that adds no behavior of its own.
 */
using UnityEngine;
public class LoadingAvatar:MonoBehaviour {


}
