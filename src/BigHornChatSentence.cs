/*
 * An empty subclass of WorldChatSentence, used as its own type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BigHornChatSentence : WorldChatSentence
{
}
