/*
 * Adds 0.36221 to the inherited ratio; nothing else changes.
 */
using UnityEngine;
using IFix;

    public class PRIVORASuYaSkillAI : PRIVORANormalShootSkillAI
    {
        public PRIVORASuYaSkillAI()
        {
            ratio += 0.36221f;
        }
    }
