/*
 * Gives the base button its steal sound paths, and an error sound only when logicAlpha is set.
 */
using UnityEngine;

public class PRIVORAStealButton : PRIVORARightButton
{
  protected override string getMusic()
  {
    // The integer Random.Range excludes 5, so one of steal1 to steal4 is picked.
    return "Audio/steal" + (object) Random.Range(1, 5);
  }

  protected override string getErrorMusic()
  {
    if (this.logicAlpha)
      return "Audio/steal" + (object) Random.Range(1, 5);
    return "";
  }
}
