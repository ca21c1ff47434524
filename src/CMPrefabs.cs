/*
 * Constant resource path prefixes, grouped in nested classes, for common UI prefabs, images,
 * dynamic reading prefabs and skill effect materials.
 */
using UnityEngine;


///<summary>
///Common Management
///</summary>
public class CMPrefabs {
	public class ui {
		public const string common = "CMPrefabs/CMCommon/";
        public class Images {
            public const string path = "Images/";
        }

        // 新手指引
        public class DynamicReading {
            public const string path = "Prefabs/UI/DynamicReading/";
        }
    }

    // 材质
    public class Materials {
        public const string path = "Prefabs/Skill_Effect/NewSkill/Materials/";
    }
}
