/*
 * Empty subclass of ShootCamera that adds no members.
 */
using UnityEngine;

public class ShootCameraLateral : ShootCamera
{

}
