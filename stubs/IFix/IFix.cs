// Stand-in for InjectFix (IFix, IFix.Core): no patch format can be had, so PatchManager.Load reads nothing and leaves every method unpatched.
//
// The game asks WrappersManagerImpl.IsPatched(id) at the top of a patchable method and, only when it answers
// true, runs GetPatch(id).__Gen_Wrap_N(...) instead of its own body. A patch would be an InjectFix binary that
// an interpreter runs; neither is available, and an interpreter would outgrow everything that calls it. So
// PatchManager.Load understands no patch and reads nothing from the stream, no id is ever patched, IsPatched is
// false for every id, and the game always runs its own method bodies. The __Gen_Wrap_N methods
// (PatchWrapper.Generated.cs) exist for the call sites to compile; run without a loaded patch they throw.
using System;
using System.IO;

namespace IFix
{
    public static class WrappersManagerImpl
    {
        /// <summary>True when a loaded patch replaces the method with this id; no patch is ever loaded.</summary>
        public static bool IsPatched(int id)
        {
            return false;
        }

        /// <summary>The wrapper through which a patched method would run.</summary>
        public static PatchWrapper GetPatch(int id)
        {
            return new PatchWrapper(id);
        }
    }

    /// <summary>Holds the generated __Gen_Wrap_N methods (PatchWrapper.Generated.cs) for one method id.</summary>
    public partial class PatchWrapper
    {
        private readonly int id_;

        public PatchWrapper(int id)
        {
            id_ = id;
        }

        private InvalidOperationException NotLoaded()
        {
            return new InvalidOperationException("IFix: no patch is loaded for method id " + id_);
        }
    }

    /// <summary>Marks code that a patch may replace.</summary>
    public class PatchAttribute : Attribute
    {
    }
}

namespace IFix.Core
{
    /// <summary>Numbers the overloads of a patchable method.</summary>
    public class IDTagAttribute : Attribute
    {
        public int ID { get; private set; }

        public IDTagAttribute(int id)
        {
            ID = id;
        }
    }

    public static class PatchManager
    {
        /// <summary>
        /// No patch format is understood, so nothing is read from the stream and every method stays unpatched.
        /// </summary>
        public static void Load(Stream stream, bool checkNew)
        {
        }
    }
}
