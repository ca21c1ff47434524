// The start: the Unity player's part. It gives the engine stand-in the build's scene list (the entry components
// each scene holds, CMSceneLevel order), loads scene 0 and runs frames until the game quits, handing the player's
// commands (Player) to the engine's input.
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
            EngineHost.Run(new Player(Console.In).BeforeFrame);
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
            // The match scenes hold the objects that the game manager's Awake finds by name, with the physics parts,
            // cameras, referee, splash and match UI that the scene's objects carry.
            Scene(5, "CoreGame", O("Football", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(TrailRenderer),
                    typeof(Football), typeof(FootballController)),
                O("Football/fx", typeof(ParticleSystem), typeof(ParticleSystemRenderer)),
                O("KFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(KFootball)),
                O("ground", typeof(BoxCollider)), O("TeamA", typeof(Team)), O("TeamB", typeof(Team)),
                O("OffsideLine", typeof(OffsideLine)), O("OffsideLineMinusX", typeof(OffsideLineMinusX)),
                O("DownPassCenterTiShi", typeof(DownPassCenterTiShi)), O("OffsideLineJinQu", typeof(OffsideLineJinQu)),
                O("AttackLine", typeof(AttackLine)), O("BallerShadowDirectionController", typeof(BallerShadowDirectionController)),
                O("CameraListUseForCeremony", typeof(CameraListUseForCeremony)),
                O("FootBallAnimatorController", typeof(FootBallAnimatorController)), O("AIJoystickManager", typeof(AIJoystickManager)),
                O("SplashObj", typeof(SplashObj)), O("RefereeBaller", typeof(RefereeBaller)), O("ReferenceObject", typeof(ReferenceObject)),
                O("SplashObj/inner", typeof(Animator)), O("UI Root", typeof(Canvas)), O("UI Root/GamePoint", typeof(GamePoint)),
                O("UI Root/JoystickButtons", typeof(JoystickButtons)), O("_CoreGameManager", typeof(CoreGameManager)),
                O("_CoreGameManager/switchCameras", typeof(SwitchCameras)),
                O("_CoreGameManager/switchCameras/cam0", typeof(Camera), typeof(GodCameraController)), O("GameStart", typeof(GameStart)));
            Scene(7, "PRIVORALoading", O("PRIVORALoadingController", typeof(PRIVORALoadingController)));
            Scene(8, "PRIVORACommunity", O("PRIVORACommunityController", typeof(PRIVORACommunityController)));
            Scene(9, "PRIVORACoreGame", O("_PRIVORACoreGameManager", typeof(PRIVORACoreGameManager)),
                O("_PRIVORACoreGameManager/switchCameras", typeof(PRIVORASwitchCameras)),
                O("_PRIVORACoreGameManager/switchCameras/cam0", typeof(Camera), typeof(PRIVORAGodCameraController)),
                O("PRIVORAFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(TrailRenderer),
                    typeof(PRIVORAFootball), typeof(PRIVORAFootballController)),
                O("PRIVORAFootball/fx", typeof(ParticleSystem), typeof(ParticleSystemRenderer)),
                O("DFCKFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(DFCKFootball)),
                O("ground", typeof(BoxCollider)), O("PRIVORATeamA", typeof(PRIVORATeam)), O("PRIVORATeamB", typeof(PRIVORATeam)),
                O("PRIVORAGameStart", typeof(PRIVORAGameStart)),
                O("PRIVORAOffsideLine", typeof(PRIVORAOffsideLine)), O("PRIVORAOffsideLineMinusX", typeof(PRIVORAOffsideLineMinusX)),
                O("PRIVORABallerShadowDirectionController", typeof(PRIVORABallerShadowDirectionController)),
                O("PRIVORAAttackLine", typeof(PRIVORAAttackLine)),
                O("PRIVORACameraListUseForCeremony", typeof(PRIVORACameraListUseForCeremony)),
                O("DFCAIJoystickManager", typeof(DFCAIJoystickManager)),
                O("PRIVORAFootBallAnimatorController", typeof(PRIVORAFootBallAnimatorController)),
                O("PRIVORASplashObj", typeof(PRIVORASplashObj)), O("PRIVORARefereeBaller", typeof(PRIVORARefereeBaller), typeof(PRIVORARefereeBallerController)),
                O("PRIVORAReferenceObject", typeof(PRIVORAReferenceObject)),
                O("UI Root", typeof(Canvas)), O("UI Root/PRIVORAGamePoint", typeof(PRIVORAGamePoint)),
                O("UI Root/PRIVORAFetterMatchBoard", typeof(PRIVORAFetterMatchBoard)),
                O("UI Root/PRIVORAJoystickButtons", typeof(PRIVORAJoystickButtons)),
                O("PRIVORASplashObj/inner", typeof(Animator)));
            // The plain match's loading board (its path names the class in another case).
            EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/loadingBoard_100", typeof(RectTransform), typeof(LoadingBoard_100));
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
