/*
 * Declares a PRIVORASyncToMemoryObject subclass with no fields or route.
 */
using UnityEngine;
using LitJson;

public class PRIVORASetWrapper : PRIVORASyncToMemoryObject
{	

}
