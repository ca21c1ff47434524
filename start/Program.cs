// The start: the Unity player's part. It gives the engine stand-in the build's scene list (the entry components
// each scene holds, CMSceneLevel order), loads scene 0 and runs frames until the game quits.
using System;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        public static void Main()
        {
            RegisterScenes();
            EngineHost.LoadScene(0);
            EngineHost.Run();
        }

        // Every scene has a canvas with CMUICanvas first, then its entries; "A/B" puts B under A.
        // (Scene 6, YoungCupGame, has no entry in the code and is left out.)
        public static void RegisterScenes()
        {
            Scene(0, "Splash", O("SplashController", typeof(SplashController)));
            Scene(1, "UpgradeApp", O("UpgradeAppController", typeof(UpgradeAppController)));
            // LoginBoard hides the panel holding its agreement button, so that button sits in a panel of its own.
            Scene(2, "Logon", O("Canvas/LoginBoard", typeof(LoginBoard)), O("Canvas/LoginBoard/pactButtons"),
                O("Canvas/LoginBoard/pactButtons/pactUserButton_"), O("Canvas/LoginBoard/loginBoxBoard_/LoginBox", typeof(LoginBox)));
            Scene(3, "Loading", O("LoadingController", typeof(LoadingController)));
            Scene(4, "Community", O("CommunityController", typeof(CommunityController)));
            // The match scenes hold the objects that the game manager's Awake finds by name.
            Scene(5, "CoreGame", O("Football", typeof(Football), typeof(MeshRenderer)),
                O("KFootball", typeof(KFootball), typeof(MeshRenderer)), O("TeamA", typeof(Team)), O("TeamB", typeof(Team)),
                O("OffsideLine", typeof(OffsideLine)), O("OffsideLineMinusX", typeof(OffsideLineMinusX)),
                O("DownPassCenterTiShi", typeof(DownPassCenterTiShi)), O("OffsideLineJinQu", typeof(OffsideLineJinQu)),
                O("AttackLine", typeof(AttackLine)), O("GamePoint", typeof(GamePoint)),
                O("BallerShadowDirectionController", typeof(BallerShadowDirectionController)),
                O("JoystickButtons", typeof(JoystickButtons)), O("CameraListUseForCeremony", typeof(CameraListUseForCeremony)),
                O("FootBallAnimatorController", typeof(FootBallAnimatorController)),
                O("_CoreGameManager", typeof(CoreGameManager)), O("GameStart", typeof(GameStart)));
            Scene(7, "PRIVORALoading", O("PRIVORALoadingController", typeof(PRIVORALoadingController)));
            Scene(8, "PRIVORACommunity", O("PRIVORACommunityController", typeof(PRIVORACommunityController)));
            Scene(9, "PRIVORACoreGame", O("PRIVORAFootball", typeof(PRIVORAFootball), typeof(MeshRenderer)),
                O("DFCKFootball", typeof(DFCKFootball), typeof(MeshRenderer)),
                O("PRIVORATeamA", typeof(PRIVORATeam)), O("PRIVORATeamB", typeof(PRIVORATeam)),
                O("PRIVORAOffsideLine", typeof(PRIVORAOffsideLine)), O("PRIVORAOffsideLineMinusX", typeof(PRIVORAOffsideLineMinusX)),
                O("PRIVORABallerShadowDirectionController", typeof(PRIVORABallerShadowDirectionController)),
                O("PRIVORAAttackLine", typeof(PRIVORAAttackLine)), O("PRIVORAGamePoint", typeof(PRIVORAGamePoint)),
                O("PRIVORAFetterMatchBoard", typeof(PRIVORAFetterMatchBoard)),
                O("PRIVORAJoystickButtons", typeof(PRIVORAJoystickButtons)),
                O("PRIVORACameraListUseForCeremony", typeof(PRIVORACameraListUseForCeremony)),
                O("PRIVORAFootBallAnimatorController", typeof(PRIVORAFootBallAnimatorController)), O("UI Root"),
                O("_PRIVORACoreGameManager", typeof(PRIVORACoreGameManager)), O("PRIVORAGameStart", typeof(PRIVORAGameStart)));
            // The stay canvas keeps its parent across scenes, so its prefab holds it on a child of the root canvas.
            EngineHost.RegisterPrefab("Prefabs/UI/UICanvasStay", typeof(Canvas));
            EngineHost.AddToPrefab("Prefabs/UI/UICanvasStay", "UICanvasStay", typeof(UICanvasStay));
        }

        static void Scene(int index, string name, params Tuple<string, Type[]>[] objects)
        {
            EngineHost.RegisterScene(index, name);
            EngineHost.AddToScene(index, "Canvas", typeof(Canvas), typeof(CMUICanvas));
            foreach (Tuple<string, Type[]> o in objects) EngineHost.AddToScene(index, o.Item1, o.Item2);
        }

        static Tuple<string, Type[]> O(string name, params Type[] components) { return Tuple.Create(name, components); }
    }
}
