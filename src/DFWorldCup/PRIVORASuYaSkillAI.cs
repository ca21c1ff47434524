using UnityEngine;
using IFix;

namespace DFWorldCup
{
    public class PRIVORASuYaSkillAI : PRIVORANormalShootSkillAI
    {
        public PRIVORASuYaSkillAI()
        {
            // Adds to the inherited normal-shot ratio instead of replacing it.
            ratio += 0.36221f;
        }
    }
}
