// The start: the Unity player's part. It gives the engine stand-in the build's scene list (the entry components
// each scene holds, CMSceneLevel order), loads scene 0 and runs frames until the game quits, handing the player's
// commands (Player) to the engine's input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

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
                O("CameraListUseForCeremony", typeof(CameraListUseForCeremony)), O("CameraListUseForCeremony/cam0", typeof(Camera), typeof(Animator)),
                O("CameraListUseForCeremony/cam1", typeof(Camera), typeof(Animator)), O("CameraListUseForCeremony/cam2", typeof(Camera), typeof(Animator)),
                O("CameraListUseForCeremony/cam3", typeof(Camera), typeof(Animator)),
                O("FootBallAnimatorController", typeof(FootBallAnimatorController)), O("AIJoystickManager", typeof(AIJoystickManager)),
                O("SplashObj", typeof(SplashObj)), O("RefereeBaller", typeof(RefereeBaller), typeof(RefereeBallerController)), O("ReferenceObject", typeof(ReferenceObject)),
                O("SplashObj/inner", typeof(Animator)), O("UI Root", typeof(Canvas)), O("UI Root/GamePoint", typeof(GamePoint)),
                O("UI Root/JoystickButtons", typeof(JoystickButtons)), O("_CoreGameManager", typeof(CoreGameManager)),
                O("_CoreGameManager/switchCameras", typeof(SwitchCameras)),
                O("_CoreGameManager/switchCameras/cam0", typeof(Camera), typeof(GodCameraController)), O("GameStart", typeof(GameStart)));
            foreach (string bone in Bones) EngineHost.AddToScene(5, "RefereeBaller/" + bone);
            // The match controls' buttons (the skill button, the switch stick, the others plain ones).
            foreach (string button in new[] { "skillButton_", "buttonDefense_", "buttonSteal_", "buttonShoot_", "buttonSwitch_", "buttonTapPass_" })
            {
                EngineHost.AddToScene(5, "UI Root/JoystickButtons/" + button, typeof(Button),
                    button == "skillButton_" ? typeof(SkillButton) : button == "buttonDefense_" ? typeof(RightButton) : typeof(LeftButton));
                EngineHost.LinkInScene(5, "UI Root/JoystickButtons", button, "UI Root/JoystickButtons/" + button);
            }
            EngineHost.AddToScene(5, "UI Root/JoystickButtons/buttonSwitch_", typeof(JoyStickChange));
            // The scene's saved data: the ceremony's cameras, the ball's kick ball, the ground's extent.
            EngineHost.LinkInScene(5, "CameraListUseForCeremony", "cam", "CameraListUseForCeremony/cam1", "CameraListUseForCeremony/cam2", "CameraListUseForCeremony/cam3");
            EngineHost.LinkInScene(5, "Football", "kFootball", "KFootball");
            // The ground under the pitch and around it, its top at height 0.
            EngineHost.SetInScene(5, "ground", "size", new Vector3(300f, 1f, 300f));
            EngineHost.SetInScene(5, "ground", "center", new Vector3(0f, -0.5f, 0f));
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
                O("PRIVORASplashObj", typeof(PRIVORASplashObj)), O("PRIVORARefereeBaller", typeof(PRIVORARefereeBaller)),
                O("PRIVORAReferenceObject", typeof(PRIVORAReferenceObject)),
                O("UI Root", typeof(Canvas)), O("UI Root/PRIVORAGamePoint", typeof(PRIVORAGamePoint)),
                O("UI Root/PRIVORAFetterMatchBoard", typeof(PRIVORAFetterMatchBoard)),
                O("UI Root/PRIVORAJoystickButtons", typeof(PRIVORAJoystickButtons)),
                O("PRIVORASplashObj/inner", typeof(Animator)));
            // The plain match's loading board (its path names the class in another case).
            EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/loadingBoard_100", typeof(RectTransform), typeof(LoadingBoard_100));
            // The plain ballers: 3D models with their controller, the bones of their art and the ball they hold.
            foreach (Type baller in new[] { typeof(Baller), typeof(GoalKeeper) })
            {
                string path = "Prefabs/Ballers/" + baller.Name;
                EngineHost.RegisterPrefab(path, typeof(Transform), baller, typeof(BallerController));
                foreach (string bone in Bones) EngineHost.AddToPrefab(path, bone);
                EngineHost.AddToPrefab(path, "footballAvatar_", typeof(FootballAvatar));
                EngineHost.LinkInPrefab(path, "", "footballAvatar_", "footballAvatar_");
            }
            // The match's close-up camera rigs (3D), with the controller that places each.
            foreach (Type[] rig in new[] { new[] { typeof(ShootCamera), typeof(ShootCameraController) },
                new[] { typeof(ShootGoalCenterCamera), typeof(ShootGoalCenterCameraController) }, new[] { typeof(HeadShootCamera) },
                new[] { typeof(CornerKickCamera) }, new[] { typeof(BreakthrowSkillCamera), typeof(BreakthrowCameraController) } })
                EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/" + rig[0].Name, new[] { typeof(Transform), typeof(Camera) }.Concat(rig).ToArray());
            // The players' walk and run clips move them by the speeds their animators are given (the keeper moves
            // by them alone).
            EngineHost.SetAnimatorLocomotion("ForwardAmount", "LateralAmount");
            // The keeper's animator enters the goal kick when told to kick.
            EngineHost.AddAnimatorTransition("GoalKeeperKickAmount", 0f, "Keeper.GoalKick");
            // A club's border (every prefab of the folder) holds its badge.
            EngineHost.RegisterPrefab("Prefabs/Border/", typeof(RectTransform), typeof(BorderAvter));
            // The match's end boards and the lists of art they show (result effects: win, draw, loss; stars).
            Board(typeof(SecondHalfEnd), L("resultFx_", 3));
            // The first match's end guide: its assistant's dress holds two materials (the art's), the second one dressed.
            EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/GuideFirstMatchEnd", typeof(RectTransform), typeof(GuideFirstMatchEnd));
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/GuideFirstMatchEnd", "clothRenderer_", "sharedMaterials",
                new[] { new Material((Shader)null), new Material((Shader)null) });
            // Each mode's result board: the three result words, the three stars with their effects, a confirm button.
            foreach (Type board in new[] { typeof(GameResultBoard), typeof(ArenaMatchResultBoard), typeof(CupMatchResultBoard),
                typeof(EliteMatchResultBoard), typeof(FriendChallengeMatchResultBoard), typeof(QualifyMatchResultBoard),
                typeof(LeagueGameResultBoard), typeof(YoungCupMatchResultBoard), typeof(PataMatchResultBoard), typeof(PVPMatchResultBoard),
                typeof(GoldenAwardsMatchResultBoard), typeof(LadderTournamentResultBoard), typeof(TopspeedMatchResultBoard), typeof(GuildLeagueResultBoard) })
            {
                var lists = new[] { L("resultImageWordFx_", 3), L("stars_", 3, typeof(Image)), L("starsParticleSystem_", 3) };
                Board(board, lists.Where(l => board.GetField(l.Item1, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null).ToArray());
                EngineHost.AddToPrefab("Prefabs/UI/DynamicReading/" + board.Name, "confirmButton_", typeof(Button));
            }
            // The career and golden awards boards' confirm buttons call them by name (the others wire their own).
            EngineHost.CallInPrefab("Prefabs/UI/DynamicReading/GameResultBoard", "confirmButton_", "onClick", "", "StartCoroutine", "confirmOK");
            EngineHost.CallInPrefab("Prefabs/UI/DynamicReading/GoldenAwardsMatchResultBoard", "confirmButton_", "onClick", "", "confirmClick");
            // The stay canvas keeps its parent across scenes, so its prefab holds it on a child of the root canvas.
            EngineHost.RegisterPrefab("Prefabs/UI/UICanvasStay", typeof(Canvas));
            EngineHost.AddToPrefab("Prefabs/UI/UICanvasStay", "UICanvasStay", typeof(UICanvasStay));
        }

        // The humanoid bones of a model's art, named as Animator.GetBoneTransform finds them.
        static readonly string[] Bones = { "Hips", "Chest", "Head", "RightShoulder", "LeftHand", "RightHand", "LeftLowerLeg", "RightLowerLeg", "LeftFoot", "RightFoot", "Bip001 Footsteps" };

        // A board whose prefab holds lists of art: each list's field gets its blank objects, in order.
        static void Board(Type board, params Tuple<string, int, Type[]>[] lists)
        {
            string path = "Prefabs/UI/DynamicReading/" + board.Name;
            EngineHost.RegisterPrefab(path, typeof(RectTransform), board);
            foreach (Tuple<string, int, Type[]> list in lists)
            {
                string[] items = Enumerable.Range(0, list.Item2).Select(i => list.Item1 + i).ToArray();
                foreach (string item in items) EngineHost.AddToPrefab(path, item, list.Item3);
                EngineHost.LinkInPrefab(path, "", list.Item1, items);
            }
        }

        static Tuple<string, int, Type[]> L(string field, int count, params Type[] components) { return Tuple.Create(field, count, components); }

        static void Scene(int index, string name, params Tuple<string, Type[]>[] objects)
        {
            EngineHost.RegisterScene(index, name);
            EngineHost.AddToScene(index, "Canvas", typeof(Canvas), typeof(CMUICanvas));
            foreach (Tuple<string, Type[]> o in objects) EngineHost.AddToScene(index, o.Item1, o.Item2);
        }

        static Tuple<string, Type[]> O(string name, params Type[] components) { return Tuple.Create(name, components); }
    }
}
