// Stand-in for the Unity engine (layers): LayerMask over a fixed table that holds Unity's builtin layers; a name
// that is asked for and not yet there takes the next free user layer (8-31), as a project's tag manager would
// have listed it.

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] names_ = new string[32];

        static LayerMask()
        {
            names_[0] = "Default";
            names_[1] = "TransparentFX";
            names_[2] = "Ignore Raycast";
            names_[4] = "Water";
            names_[5] = "UI";
        }

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= 32) return "";
            lock (names_) return names_[layer] ?? "";
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (names_)
            {
                for (int i = 0; i < 32; i++) if (names_[i] == layerName) return i;
                for (int i = 8; i < 32; i++)
                {
                    if (names_[i] != null) continue;
                    names_[i] = layerName;
                    return i;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) return 0;
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
