// Stand-in for the Unity engine (player loop, module side): hooks the modules into the engine's frame. After
// each fixed step the physics steps (when Physics.autoSimulation is on); before Update the simulated taps on UI
// objects are delivered; after Update the animators advance; a reset of the engine clears the modules' static state.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ModuleLoop
    {
        // Runs when the stand-in assembly loads, so the hooks are in place before the first frame.
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Hook()
        {
            EngineHost.AfterFixedUpdate += FixedStep;
            EngineHost.AfterUpdate += FrameStep;
            EngineHost.BeforeUpdate += Input.DeliverPointerEvents;
            EngineHost.AfterReset += Physics.ResetState;
            EngineHost.AfterReset += Input.ResetInputAxes;
        }

        private static void FixedStep()
        {
            if (Physics.autoSimulation) Physics.Simulate(Time.fixedDeltaTime);
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
                if (a.updateMode == AnimatorUpdateMode.AnimatePhysics && a.enabled) a.Update(Time.fixedDeltaTime);
        }

        private static void FrameStep()
        {
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
                if (a.updateMode != AnimatorUpdateMode.AnimatePhysics && a && a.enabled) a.Tick();
        }
    }
}
