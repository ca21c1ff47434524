// The start: the Unity player's part. It gives the engine stand-in the build's scene list (the entry components
// each scene holds, CMSceneLevel order), loads scene 0 and runs frames until the game quits, handing the player's
// commands (Player) to the engine's input.
using System;
using System.Collections.Generic;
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
        // (Scene 6, YoungCupGame, is left out: no code loads it.)
        public static void RegisterScenes()
        {
            Scene(0, "Splash", O("SplashController", typeof(SplashController)));
            Scene(1, "UpgradeApp", O("UpgradeAppController", typeof(UpgradeAppController)));
            // LoginBoard hides the panel holding its agreement button, so that button sits in a panel of its own.
            Scene(2, "Logon", O("Canvas/LoginBoard", typeof(LoginBoard)), O("Canvas/LoginBoard/pactButtons"),
                O("Canvas/LoginBoard/pactButtons/pactUserButton_"), O("Canvas/LoginBoard/loginBoxBoard_/LoginBox", typeof(LoginBox)));
            Scene(3, "Loading", O("Canvas/LoadingController", typeof(LoadingController)));
            // The main menus sit in one panel under the canvas ("Menu"), which a board opened over them hides; the KOF
            // one stays active behind its boards (DonotDisableMe), as the renaming board finds its LeagueMatchPage by name.
            // The KOF main menu: its controller, the pages (each finds the others under their common parent), the chat
            // panels inside their switch, each with its channel tabs and their lists, the 3D menu, top bar, money
            // controllers and the menu's buttons (a Btn* takes the Button on its own object; BtnCountDown, BtnShouChong
            // and BtnTactician hold theirs as a field). Objects referred to by a later one's field come first.
            Scene(4, "Community", new[] { O("Canvas/Menu", typeof(DonotDisableMe)), O("Canvas/Menu/CommunityController", typeof(CommunityController)),
                    O("Canvas/Menu/MyTeamPage", typeof(MyTeamPage)), O("Canvas/Menu/MatchPage", typeof(MatchPage)),
                    O("Canvas/Menu/LeagueMatchPage", typeof(LeagueMatchPage)), O("Canvas/Menu/LeagueMatchPage/btnShouChong_", typeof(BtnShouChong)),
                    O("Canvas/Menu/LeagueMatchPage/ballImage_", typeof(Animator)),   // its league level's ball plays that level's animation
                    O("Canvas/Menu/ChatPanelSwitch", typeof(ChatPanelSwitch)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_", typeof(SmallChatPanelNew)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/Part_RedPacket", typeof(Part_RedPacket)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/ChatTabSmallWorld", typeof(Image), typeof(Button), typeof(ChatTabSmallWorld)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/ChatTabSmallWorld/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/ChatTabSmallUnion", typeof(Image), typeof(Button), typeof(ChatTabSmallUnion)),
                    O("Canvas/Menu/ChatPanelSwitch/smallChatPanel_/ChatTabSmallUnion/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_", typeof(BigChatBoard)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabWorld", typeof(Image), typeof(Button), typeof(ChatTabWorld)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabWorld/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabWorld/btn_World"),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabUnion", typeof(Image), typeof(Button), typeof(ChatTabUnion)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabUnion/currentContentTrans_", typeof(VerticalLayoutGroup)),
                    O("Canvas/Menu/ChatPanelSwitch/bigChatPanel_/ChatTabUnion/btn_Union"),
                    O("Canvas/Menu/zhujiemian", typeof(zhujiemian)), O("Canvas/Menu/Main3DPoses", typeof(Main3DPoses)),
                    O("Canvas/Menu/MainBaller", typeof(MainBaller)), O("Canvas/Menu/ChatOpen", typeof(Button), typeof(ChatOpen)),
                    O("Canvas/Menu/TopOpen", typeof(Button), typeof(TopOpen)), O("Canvas/Menu/ClubInfo", typeof(ClubInfo)),
                    O("Canvas/Menu/DiamondController", typeof(DiamondController)), O("Canvas/Menu/EnergyController", typeof(EnergyController)),
                    O("Canvas/Menu/ScoutController", typeof(ScoutController)), O("Canvas/Menu/MoneyController", typeof(MoneyController)),
                    // The top bar's money, diamond and energy bars, whose icons a reward's or a sale's coins fly to.
                    O("Canvas/Menu/MoneyBar"), O("Canvas/Menu/MoneyBar/Icon"), O("Canvas/Menu/DiamondBar"), O("Canvas/Menu/DiamondBar/Icon"),
                    O("Canvas/Menu/EnergyBar"), O("Canvas/Menu/EnergyBar/Icon"),
                    O("Canvas/Menu/BtnCountDown", typeof(BtnCountDown)), O("Canvas/Menu/BtnTactician", typeof(BtnTactician)) }
                .Concat(Buttons(typeof(BtnActivity), typeof(BtnAllActivity), typeof(BtnAround), typeof(BtnBaller), typeof(BtnBeach),
                    typeof(BtnBuyCard), typeof(BtnClubInfo), typeof(BtnCupMatch), typeof(BtnCupMatchBoard), typeof(BtnDressRoom),
                    typeof(BtnEnchant), typeof(BtnFriend), typeof(BtnFriendChallengeInfo), typeof(BtnGame), typeof(BtnGoldCup),
                    typeof(BtnGuild), typeof(BtnHandBook), typeof(BtnHonor), typeof(BtnInvite), typeof(BtnItemBag),
                    typeof(BtnItemFragment), typeof(BtnKingCup), typeof(BtnLeagueCup), typeof(BtnLineup), typeof(BtnMail),
                    typeof(BtnMasterCup), typeof(BtnPKMath), typeof(BtnPVE), typeof(BtnPVP), typeof(BtnPata), typeof(BtnPerTower),
                    typeof(BtnQualifing), typeof(BtnRankBoard), typeof(BtnSevenDays), typeof(BtnShopNormal), typeof(BtnSocietyBoard),
                    typeof(BtnTask), typeof(BtnTopspeed), typeof(BtnTraining), typeof(BtnUrgent), typeof(BtnWarmUp), typeof(BtnYoungCup)))
                .ToArray());
            // The match scenes hold the objects that the game manager's Awake finds by name, with the physics parts,
            // cameras (and the goal mouths' and corners' points that the close-up cameras take), referee, splash and
            // match UI that the scene's objects carry (the match controls on the boards' canvas, where the guide's prompts find them).
            Scene(5, "CoreGame", O("Football", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(TrailRenderer),
                    typeof(Football), typeof(FootballController)),
                O("Football/fx", typeof(ParticleSystem), typeof(ParticleSystemRenderer)),
                O("KFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(KFootball)),
                // The teams (their players under them) in one object: the radar shows a player while it, its team and that are active.
                O("ground", typeof(BoxCollider)), O("Teams"), O("Teams/TeamA", typeof(Team)), O("Teams/TeamB", typeof(Team)),
                O("OffsideLine", typeof(OffsideLine)), O("OffsideLineMinusX", typeof(OffsideLineMinusX)),
                O("DownPassCenterTiShi", typeof(DownPassCenterTiShi)), O("OffsideLineJinQu", typeof(OffsideLineJinQu)),
                O("AttackLine", typeof(AttackLine)), O("BallerShadowDirectionController", typeof(BallerShadowDirectionController)),
                // The referee before the ceremony's cameras: it names itself the match's referee on its Start, which the
                // ceremony's Start (the guide match hides the referee) reads.
                O("RefereeBaller", typeof(RefereeBaller), typeof(RefereeBallerController)),
                O("CameraListUseForCeremony", typeof(CameraListUseForCeremony)), O("CameraListUseForCeremony/cam0", typeof(Camera), typeof(Animator)),
                O("CameraListUseForCeremony/cam1", typeof(Camera), typeof(Animator)), O("CameraListUseForCeremony/cam2", typeof(Camera), typeof(Animator)),
                O("CameraListUseForCeremony/cam3", typeof(Camera), typeof(Animator)),
                O("FootBallAnimatorController", typeof(FootBallAnimatorController)), O("AIJoystickManager", typeof(AIJoystickManager)),
                O("SplashObj", typeof(SplashObj)), O("ReferenceObject", typeof(ReferenceObject)),
                O("SplashObj/inner", typeof(Animator)), O("UI Root", typeof(Canvas)), O("UI Root/GamePoint", typeof(GamePoint)),
                O("_CoreGameManager", typeof(CoreGameManager)), O("_CoreGameManager/switchCameras", typeof(SwitchCameras)),
                O("_CoreGameManager/switchCameras/cam0", typeof(Camera), typeof(GodCameraController)),
                // The canvas after the manager: the match controls' OnEnable reads the manager's ball (set in its Awake).
                O("Canvas", typeof(Canvas), typeof(CMUICanvas)), O("Canvas/JoystickButtons", typeof(JoystickButtons)),
                O("GoalmouthPointsController", typeof(GoalmouthPointsController)), O("GameStart", typeof(GameStart)),
                O("Canvas/PassSuccesText", typeof(Image), typeof(PassSuccesText)));
            foreach (string bone in Bones) EngineHost.AddToScene(5, "RefereeBaller/" + bone);
            // The match controls' buttons (the skill button, the switch stick, the others plain ones).
            foreach (string button in new[] { "skillButton_", "buttonDefense_", "buttonSteal_", "buttonShoot_", "buttonSwitch_", "buttonTapPass_" })
            {
                EngineHost.AddToScene(5, "Canvas/JoystickButtons/" + button, typeof(Button),
                    button == "skillButton_" ? typeof(SkillButton) : button == "buttonDefense_" ? typeof(RightButton) : typeof(LeftButton));
                EngineHost.LinkInScene(5, "Canvas/JoystickButtons", button, "Canvas/JoystickButtons/" + button);
            }
            EngineHost.AddToScene(5, "Canvas/JoystickButtons/buttonSwitch_", typeof(JoyStickChange));
            // The scene's saved data: the ceremony's cameras, the ball's kick ball, the ground's extent.
            EngineHost.LinkInScene(5, "CameraListUseForCeremony", "cam", "CameraListUseForCeremony/cam1", "CameraListUseForCeremony/cam2", "CameraListUseForCeremony/cam3");
            EngineHost.LinkInScene(5, "Football", "kFootball", "KFootball");
            // The ball that the ball animator's clips move (a receive, a dribble): the animator's own object, which the
            // match ball copies while an animation holds it.
            EngineHost.AddToScene(5, "FootBallAnimatorController/animotor_", typeof(Animator));
            EngineHost.LinkInScene(5, "Football", "animatorFootball", "FootBallAnimatorController/animotor_");
            // The ground under the pitch and around it, its top at height 0.
            EngineHost.SetInScene(5, "ground", "size", new Vector3(300f, 1f, 300f));
            EngineHost.SetInScene(5, "ground", "center", new Vector3(0f, -0.5f, 0f));
            // The pass drill's line ahead of its players (a drill player or the ball reaching its z fails the drill): the
            // front of the penalty area of the half that team A attacks, z = Length / 2 - GoalAreaWidth (Team.cs:233).
            EngineHost.SetInScene(5, "OffsideLineJinQu", "position", new Vector3(0f, 0.1f, 36f));
            KofMatchUi();
            Scene(7, "PRIVORALoading", O("Canvas/PRIVORALoadingController", typeof(PRIVORALoadingController)));
            // The PRIVORA main menu: its controller, the chat switch (its panels are its own fields), the club info, the
            // activity countdown, the menu effect, the money controllers and the menu's buttons.
            Scene(8, "PRIVORACommunity", new[] { O("Canvas/Menu"), O("Canvas/Menu/PRIVORACommunityController", typeof(PRIVORACommunityController)),
                    O("Canvas/Menu/PRIVORAChatSwitch", typeof(PRIVORAChatSwitch)), O("Canvas/Menu/PRIVORAClubInfo", typeof(PRIVORAClubInfo)),
                    O("Canvas/Menu/PRIVORAActivityCountDown", typeof(PRIVORAActivityCountDown)),
                    O("Canvas/Menu/PRIVORACommunityEffect", typeof(PRIVORACommunityEffect)),
                    O("Canvas/Menu/PRIVORACommunityEffect/Bottom", typeof(Animator)),
                    O("Canvas/Menu/PRIVORADiamondController", typeof(PRIVORADiamondController)),
                    O("Canvas/Menu/PRIVORAEnergyController", typeof(PRIVORAEnergyController)),
                    O("Canvas/Menu/PRIVORAMoneyController", typeof(PRIVORAMoneyController)) }
                .Concat(Buttons(typeof(PRIVORABtnActivity), typeof(PRIVORABtnCardAll), typeof(PRIVORABtnCityMatch),
                    typeof(PRIVORABtnClubInfo), typeof(PRIVORABtnCoach), typeof(PRIVORABtnCupMatch), typeof(PRIVORABtnDressRoom),
                    typeof(PRIVORABtnFriend), typeof(PRIVORABtnHonorRoom), typeof(PRIVORABtnHotspot), typeof(PRIVORABtnItemFragment),
                    typeof(PRIVORABtnMail), typeof(PRIVORABtnOneOnOne), typeof(PRIVORABtnPractice), typeof(PRIVORABtnQQ),
                    typeof(PRIVORABtnQQBuleVip), typeof(PRIVORABtnQQHall), typeof(PRIVORABtnQualify), typeof(PRIVORABtnRankBoard),
                    typeof(PRIVORABtnSet), typeof(PRIVORABtnShopNormal), typeof(PRIVORABtnSocietyBoard), typeof(PRIVORABtnSocietyMatch),
                    typeof(PRIVORABtnTask)))
                // The countdowns and tips that the code shows and hides with the panel around them.
                // The big chat panel's channel tabs, named after the channels they show.
                .Concat(new[] { O("Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_/ToggleWorld", typeof(Toggle)),
                    O("Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_/ToggleUnion", typeof(Toggle)) })
                .Concat(Panel("PRIVORAActivityCountDown", "countDown_")).Concat(Panel("PRIVORABtnCupMatch", "time_"))
                .Concat(Panel("PRIVORABtnOneOnOne", "countdownTxt")).Concat(Panel("PRIVORABtnQQBuleVip", "tip_"))
                .Concat(Panel("PRIVORABtnQQHall", "tip_")).Concat(Panel("PRIVORABtnSocietyMatch", "time_"))
                // The five backgrounds that the menu cross-fades in turn, and a streamer of its effect.
                .Concat(Enumerable.Range(0, 5).Select(i => O("Canvas/Menu/PRIVORACommunityController/image" + i, typeof(Image))))
                .Concat(new[] { O("Canvas/Menu/PRIVORACommunityEffect/streamer0") })
                .ToArray());
            // The KOF big chat panel starts closed; its switch opens it.
            EngineHost.SetInScene(4, "Canvas/Menu/ChatPanelSwitch/bigChatPanel_", "active", false);
            // The KOF canvas's guide line top (its lineTopTrans), above the menu: the boards not shown over the line, and
            // the chat switch once its big panel hides, go below it.
            EngineHost.AddToScene(4, "Canvas/lineTop");
            EngineHost.LinkInScene(4, "Canvas", "lineTopTrans", "Canvas/lineTop");
            EngineHost.LinkInScene(8, "Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_", "toggleTabs_",
                "Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_/ToggleWorld", "Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_/ToggleUnion");
            EngineHost.SetInScene(8, "Canvas/Menu/PRIVORAChatSwitch/bigChatPanel_/ToggleUnion", "isOn", false);
            EngineHost.LinkInScene(8, "Canvas/Menu/PRIVORACommunityController", "images_", Enumerable.Range(0, 5).Select(i => "Canvas/Menu/PRIVORACommunityController/image" + i).ToArray());
            EngineHost.LinkInScene(8, "Canvas/Menu/PRIVORACommunityEffect", "streamer", "Canvas/Menu/PRIVORACommunityEffect/streamer0");
            // The seven-day countdown's day names (the art's texts, blank here), one a day of the seven.
            EngineHost.SetInScene(8, "Canvas/Menu/PRIVORAActivityCountDown", "names_", Enumerable.Repeat("", 7).ToArray());
            Scene(9, "PRIVORACoreGame", O("_PRIVORACoreGameManager", typeof(PRIVORACoreGameManager)),
                O("_PRIVORACoreGameManager/switchCameras", typeof(PRIVORASwitchCameras)),
                O("_PRIVORACoreGameManager/switchCameras/cam0", typeof(Camera), typeof(PRIVORAGodCameraController)),
                O("PRIVORAGoalmouthPointsController", typeof(PRIVORAGoalmouthPointsController)),
                O("PRIVORAFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(TrailRenderer),
                    typeof(PRIVORAFootball), typeof(PRIVORAFootballController)),
                O("PRIVORAFootball/fx", typeof(ParticleSystem), typeof(ParticleSystemRenderer)),
                O("DFCKFootball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(DFCKFootball)),
                // The teams under one holder: a player's grandparent, whose state the radar checks (PRIVORARadarPanel.cs:133).
                O("ground", typeof(BoxCollider)), O("PRIVORATeams"), O("PRIVORATeams/PRIVORATeamA", typeof(PRIVORATeam)), O("PRIVORATeams/PRIVORATeamB", typeof(PRIVORATeam)),
                O("PRIVORAGameStart", typeof(PRIVORAGameStart)),
                O("PRIVORAOffsideLine", typeof(PRIVORAOffsideLine)), O("PRIVORAOffsideLineMinusX", typeof(PRIVORAOffsideLineMinusX)),
                O("PRIVORABallerShadowDirectionController", typeof(PRIVORABallerShadowDirectionController)),
                O("PRIVORAAttackLine", typeof(PRIVORAAttackLine)),
                O("PRIVORACameraListUseForCeremony", typeof(PRIVORACameraListUseForCeremony)),
                O("PRIVORACameraListUseForCeremony/cam0", typeof(Camera), typeof(Animator)), O("PRIVORACameraListUseForCeremony/cam1", typeof(Camera), typeof(Animator)),
                O("PRIVORACameraListUseForCeremony/cam2", typeof(Camera), typeof(Animator)), O("PRIVORACameraListUseForCeremony/cam3", typeof(Camera), typeof(Animator)),
                O("DFCAIJoystickManager", typeof(DFCAIJoystickManager)),
                O("PRIVORAFootBallAnimatorController", typeof(PRIVORAFootBallAnimatorController)),
                O("PRIVORASplashObj", typeof(PRIVORASplashObj)), O("PRIVORARefereeBaller", typeof(PRIVORARefereeBaller), typeof(PRIVORARefereeBallerController)),
                O("PRIVORAReferenceObject", typeof(PRIVORAReferenceObject)),
                O("UI Root", typeof(Canvas)), O("UI Root/PRIVORAGamePoint", typeof(PRIVORAGamePoint)),
                O("UI Root/PRIVORAFetterMatchBoard", typeof(PRIVORAFetterMatchBoard)),
                // The match's lineup button (the fetter guide's step 10405 opens the lineup board from it).
                O("UI Root/PRIVORAChangeLineup", typeof(Button), typeof(PRIVORAChangeLineup)),
                O("UI Root/PRIVORAJoystickButtons", typeof(PRIVORAJoystickButtons)),
                O("PRIVORASplashObj/inner", typeof(Animator)));
            foreach (string bone in Bones) EngineHost.AddToScene(9, "PRIVORARefereeBaller/" + bone);
            // The scene's saved data: the ceremony's cameras, the ball's kick ball, the ground's extent.
            EngineHost.LinkInScene(9, "PRIVORACameraListUseForCeremony", "cam", "PRIVORACameraListUseForCeremony/cam1", "PRIVORACameraListUseForCeremony/cam2", "PRIVORACameraListUseForCeremony/cam3");
            EngineHost.LinkInScene(9, "PRIVORAFootball", "kFootball", "DFCKFootball");
            // The ball that the ball animator's clips move (a receive, a dribble): the animator's own object, which the
            // match ball copies while an animation holds it.
            EngineHost.AddToScene(9, "PRIVORAFootBallAnimatorController/animotor_", typeof(Animator));
            EngineHost.LinkInScene(9, "PRIVORAFootball", "animatorFootball", "PRIVORAFootBallAnimatorController/animotor_");
            // The ground under the pitch and around it (the walk-out parks the ball beside the pitch), its top at height 0.
            EngineHost.SetInScene(9, "ground", "size", new Vector3(300f, 1f, 300f));
            EngineHost.SetInScene(9, "ground", "center", new Vector3(0f, -0.5f, 0f));
            // The points counter's parts that its Start takes from its children: the number, the icon (its child the
            // icon that the points fly to) and the flying icon.
            foreach (Tuple<int, string, Type, Type> g in new[] { Tuple.Create(5, "UI Root/GamePoint", typeof(GamePointIcon), typeof(IconFX)),
                Tuple.Create(9, "UI Root/PRIVORAGamePoint", typeof(PRIVORAGamePointIcon), typeof(PRIVORAIconFX)) })
            {
                EngineHost.AddToScene(g.Item1, g.Item2 + "/text", typeof(Text));
                EngineHost.AddToScene(g.Item1, g.Item2 + "/icon2_", g.Item3);
                EngineHost.AddToScene(g.Item1, g.Item2 + "/icon2_/to", g.Item3);
                EngineHost.AddToScene(g.Item1, g.Item2 + "/iconFX", g.Item4);
            }
            // The match buttons the joystick panel holds (its fields name their base type).
            foreach (Tuple<string, Type[]> b in new[] { O("skillButton_", typeof(Button), typeof(PRIVORASkillButton)), O("buttonShoot_", typeof(Button), typeof(PRIVORAShootButton)),
                O("buttonDefense_", typeof(Button), typeof(PRIVORARightButton)), O("buttonSteal_", typeof(Button), typeof(PRIVORAStealButton)),
                O("buttonSwitch_", typeof(Button), typeof(PRIVORAJoystickButtonSwitch), typeof(PRIVORAJoyStickChange)), O("buttonTapPass_", typeof(Button), typeof(PRIVORATapPassButton)) })
            {
                EngineHost.AddToScene(9, "UI Root/PRIVORAJoystickButtons/" + b.Item1, b.Item2);
                EngineHost.LinkInScene(9, "UI Root/PRIVORAJoystickButtons", b.Item1, "UI Root/PRIVORAJoystickButtons/" + b.Item1);
            }
            PrivoraMatchUi();
            // The PRIVORA ballers: 3D models with their controller, the bones of their art and the ball they hold.
            foreach (Type baller in new[] { typeof(PRIVORABaller), typeof(PRIVORAGoalKeeper) })
            {
                string path = "Prefabs/PRIVORACoreGame/" + baller.Name;
                EngineHost.RegisterPrefab(path, typeof(Transform), baller, typeof(PRIVORABallerController));
                foreach (string bone in Bones) EngineHost.AddToPrefab(path, bone);
                EngineHost.AddToPrefab(path, "footballAvatar_", typeof(PRIVORAFootballAvatar));
                EngineHost.LinkInPrefab(path, "", "footballAvatar_", "footballAvatar_");
                EngineHost.SetInPrefab(path, "footballAvatar_", "active", false);   // shown while a keeper holds the ball
            }
            // The PRIVORA match's close-up camera rigs (3D), with the controller that places each.
            foreach (Type[] rig in new[] { new[] { typeof(PRIVORAShootCamera), typeof(PRIVORAShootCameraController) },
                new[] { typeof(PRIVORAShootGoalCenterCamera), typeof(PRIVORAShootGoalCenterCameraController) }, new[] { typeof(PRIVORAHeadShootCamera) },
                new[] { typeof(PRIVORACornerKickCamera) }, new[] { typeof(PRIVORABreakthrowSkillCamera), typeof(PRIVORABreakthrowCameraController) } })
                EngineHost.RegisterPrefab("Prefabs/UI/CoreGame/" + rig[0].Name, new[] { typeof(Transform), typeof(Camera) }.Concat(rig).ToArray());
            // A PRIVORA club's border (every prefab of the folder) holds its badge.
            EngineHost.RegisterPrefab("Prefabs/PRIVORABorder/", typeof(RectTransform), typeof(PRIVORABorderAvter));
            // The PRIVORA assistant's models (every prefab of the folder: 3D art) carry the component that dresses them.
            EngineHost.RegisterPrefab("Prefabs/PRIVORADressingGirl/", typeof(Transform), typeof(DFCgirlClothChose));
            // The KOF assistant's models (every prefab of the folder: 3D art) carry the component that dresses them.
            EngineHost.RegisterPrefab("Prefabs/DressingGirl/", typeof(Transform), typeof(girlClothChose));
            // The PRIVORA guide's badge board lays its badges out in a line of its content (the table's line 1), and its
            // cloth board turns its items in the carousel that their panel carries.
            const string badges = "Prefabs/UI/Guide/PRIVORAGuideClubBadgeBoard";
            EngineHost.RegisterPrefab(badges, typeof(PRIVORAGuideClubBadgeBoard));
            EngineHost.AddToPrefab(badges, "content/line1");
            EngineHost.LinkInPrefab(badges, "", "contentTrans_", "content/line1");
            // A badge item learns its board when the board loads it (its field is empty in the art): the blank board
            // that the stand-in gives the field stays hidden, so that it does not start as a second board.
            EngineHost.SetInPrefab("Prefabs/UI/Guide/PRIVORAGuideBadgeItem", "boardParent", "active", false);
            // The guide's words stand over the screen they speak of (its background is made clear for 504-506 so that
            // screen stays seen): they hide nothing behind them.
            EngineHost.SetInPrefab("Prefabs/UI/Guide/PRIVORAGuideCommunitySpeak", "", "hideBackward", false);
            EngineHost.RegisterPrefab("Prefabs/UI/Guide/PRIVORAGuideClubClothBoard", typeof(PRIVORAGuideClubClothBoard));
            EngineHost.AddToPrefab("Prefabs/UI/Guide/PRIVORAGuideClubClothBoard", "changePanel", typeof(EnhanceScrollView));
            // The PRIVORA match's end board shows one of its three result effects (win, draw, loss).
            EngineHost.RegisterPrefab("Prefabs/UI/CoreGame/PRIVORASecondHalfEnd", typeof(RectTransform), typeof(PRIVORASecondHalfEnd));
            foreach (string fx in new[] { "win", "draw", "lose" }) EngineHost.AddToPrefab("Prefabs/UI/CoreGame/PRIVORASecondHalfEnd", fx);
            EngineHost.LinkInPrefab("Prefabs/UI/CoreGame/PRIVORASecondHalfEnd", "", "resultFx_", "win", "draw", "lose");
            // The plain match's loading board (its path names the class in another case).
            EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/loadingBoard_100", typeof(RectTransform), typeof(LoadingBoard_100));
            // Shapes by type name, for a prefab of that type (or a subtype) and for a sub-widget of it (a nested prefab):
            // the loading bar holds its fill bar first, then its label; a menu button, a close button and a tab carry
            // the Button that they take on their own object (a tab shows its state in its image).
            EngineHost.RegisterPrefab("CCLoadingBar", typeof(CCLoadingBar));
            EngineHost.AddToPrefab("CCLoadingBar", "top", typeof(Image));
            EngineHost.AddToPrefab("CCLoadingBar", "Text", typeof(Text));
            EngineHost.RegisterPrefab("PRIVORALoadingBar", typeof(PRIVORALoadingBar));
            EngineHost.AddToPrefab("PRIVORALoadingBar", "top", typeof(Image));
            EngineHost.AddToPrefab("PRIVORALoadingBar", "Text", typeof(Text));
            foreach (Type button in new[] { typeof(CCButtonClickBehaviour), typeof(PRIVORAButtonClickBehaviour),
                    typeof(CCBoardCloseController), typeof(PRIVORABoardCloseController) })
                EngineHost.RegisterPrefab(button.Name, typeof(Button));
            foreach (Type tab in new[] { typeof(CCTabButton), typeof(PRIVORATabButton) })
                EngineHost.RegisterPrefab(tab.Name, typeof(Image), typeof(Button));
            // The server chooser: each of its lists sits in a panel that the code shows or hides, and the area list is a
            // warp list of area items.
            const string chooser = "Prefabs/UI/DynamicReading/LoginChooseServerBoard";
            EngineHost.RegisterPrefab(chooser, typeof(LoginChooseServerBoard));
            foreach (string panel in new[] { "lastLogin", "lastLogin/lastLoginContext_", "servers", "servers/list",
                    "servers/list/serverContextTrans_", "privora", "privora/privoraServer_" })
                EngineHost.AddToPrefab(chooser, panel);
            EngineHost.AddToPrefab(chooser, "areas", typeof(UIWarpContent));
            EngineHost.AddToPrefab(chooser, "areas/goItemPrefab", typeof(ServerListAreaItem));
            // A chat row sizes itself by the layout element on its own object; a big row's club border is a button.
            foreach (string row in new[] { "ChatSentence", "BigChatSentence", "UnionChatSentence", "WorldChatSentenceSmall" })
                EngineHost.RegisterPrefab(row, typeof(LayoutElement));
            foreach (string row in new[] { "BigChatSentence", "UnionChatSentence" })
            {
                EngineHost.AddToPrefab(row, "clubBorderTrans_", typeof(Button));
                EngineHost.AddToPrefab(row, "QualifingText_", typeof(Text), typeof(ContentSizeFitter));
                EngineHost.AddToPrefab(row, "Quality_", typeof(LayoutElement));
            }
            // A guild row (the player's own too) marks the sender's rank in the guild with one of three images.
            string[] ranks = { "PresidentImages_ (0)", "PresidentImages_ (1)", "PresidentImages_ (2)" };
            foreach (string rank in ranks) EngineHost.AddToPrefab("UnionChatSentence", rank, typeof(Image));
            foreach (string row in new[] { "UnionChatSentence", "UnionChatSentenceSelf" })
                EngineHost.LinkInPrefab("Prefabs/UI/DynamicReading/" + row, "", "PresidentImages_", ranks);
            // The PRIVORA chat lists make their rows by prefab name: the player's own big row is a big row, and a small
            // row's text fits itself.
            EngineHost.RegisterPrefab("PRIVORAChatBigSentenceSelf", typeof(PRIVORAChatBigSentence));
            EngineHost.RegisterPrefab("PRIVORAChatSentenceSmall", typeof(PRIVORAChatSentenceSmall));
            EngineHost.AddToPrefab("PRIVORAChatSentenceSmall", "messageText_", typeof(Text), typeof(ContentSizeFitter));
            EngineHost.AddToPrefab("PRIVORAChatBigTextPart", "message_", typeof(Text), typeof(ContentSizeFitter));
            // A PRIVORA tip's coach quality foreground sits in a frame of its own, which each of the tip's loaders shows or
            // hides (PRIVORACommonTip.cs: qualityFg_.transform.parent).
            EngineHost.AddToPrefab("PRIVORACommonTip", "qualityFgFrame");
            EngineHost.AddToPrefab("PRIVORACommonTip", "qualityFgFrame/qualityFg_");
            // A guild row marks the sender's rank in the guild with one of three sprites.
            Sprite[] guildRanks = Enumerable.Range(1, 3).Select(i => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero)).ToArray();
            foreach (string row in new[] { "PRIVORAChatBigSentence", "PRIVORAChatBigSentenceSelf" })
                EngineHost.SetInPrefab(row, "chatClubPart_", "presidentSprites_", guildRanks);
            // The KOF settings' page tabs show their state in their images.
            foreach (string tab in new[] { "uiShowButton", "physicsButton" })
                EngineHost.AddToPrefab("QualitySet", tab, typeof(Button), typeof(Image));
            // The KOF settings' pages with their switches, in the order each page loads them (KofSwitch).
            EngineHost.AddToPrefab("QualitySet", "uiData", typeof(QualContentUI));
            EngineHost.AddToPrefab("QualitySet", "physicsData", typeof(QualContentPhysics));
            Type[] kofSwitches = { typeof(ToggleSelectSkill), typeof(ToggleSelectAppearence), typeof(ToggleSelectLight),
                typeof(ToggleSelectSlowCamera), typeof(ToggleSelectShowCelebrateCamera), typeof(ToggleSelectShowYellowCard) };
            for (int i = 0; i < kofSwitches.Length; i++) KofSwitch("uiData", i, kofSwitches[i], "on", true, false);
            KofSwitch("physicsData", 0, typeof(ToggleSelectShadowCas), "shadowsCascades", ShadowsCascades.NoCascades, ShadowsCascades.TwoCascades, ShadowsCascades.FourCascades);
            KofSwitch("physicsData", 1, typeof(ToggleSelectBlendWei), "blendWeights", BlendWeights.OneBone, BlendWeights.TwoBones, BlendWeights.FourBones);
            KofSwitch("physicsData", 2, typeof(ToggleSelectVSyncCount), "vSyncCount", VSyncCount.DontSync, VSyncCount.EveryVBlank, VSyncCount.EverySecondVBlank);
            // The PRIVORA settings' switches, each with the part that keeps its setting, in the order the board loads them.
            Type[] switches = { typeof(PRIVORAToggleSelectSkill), typeof(PRIVORAToggleSelectAppearence), typeof(PRIVORAToggleSelectLight),
                typeof(PRIVORAToggleSelectSlowCamera), typeof(PRIVORAToggleSelectShowCelebrateCamera), typeof(PRIVORAToggleSelectShowYellowCard),
                typeof(PRIVORAToggleSelectSound), typeof(PRIVORAToggleSelectEffect), typeof(PRIVORAToggleSelectShowWeakGuidance),
                typeof(PRIVORAToggleSelectShowFunctionWeakGuidance) };
            for (int i = 0; i < switches.Length; i++)
                EngineHost.AddToPrefab("DFCUISetControler", "controllers (" + i + ")/toggle_", typeof(Toggle), switches[i]);
            // The club cards' back control is a button; the PRIVORA card's trophy button shows the trophy.
            EngineHost.AddToPrefab("ShareBoard", "backButton_", typeof(Button));
            EngineHost.AddToPrefab("PRIVORAShareBoard", "cupsRoomButton_", typeof(Button), typeof(Image));
            InPanel("PRIVORAShareBoard", "id_");   // the club id's panel, which another club's card hides (PRIVORAShareBoard.cs:284)
            // The floating messages fade their canvas group.
            EngineHost.RegisterPrefab("FloatMessage", typeof(CanvasGroup));
            EngineHost.RegisterPrefab("FloatTipMessage", typeof(CanvasGroup));
            // A lineup's chat bubble over a misplaced card finds its text under it (ChatBubble.cs:8).
            EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/ChatBubble", typeof(ChatBubble));
            EngineHost.AddToPrefab("Prefabs/UI/DynamicReading/ChatBubble", "text", typeof(Text));
            // A club's border, loaded by its id, carries the component that shows the badge.
            EngineHost.RegisterPrefab("Prefabs/Border/", typeof(BorderAvter));
            // The world rank shown on a border sits in the same folder under its own name.
            EngineHost.RegisterPrefab("Prefabs/Border/WorldRankInfo", typeof(WorldRankInfo));
            // The lineup board shows one of its bench and rent lists, each in a panel of its own, as its tabs choose (the
            // last, selected at first, is the rent tab).
            const string lineup = "Prefabs/UI/DynamicReading/LineupBoard";
            EngineHost.RegisterPrefab(lineup, typeof(LineupBoard));
            foreach (string panel in new[] { "prepCards", "prepCards/prepCardConent", "rentCards", "rentCards/rentCardConent", "tabs" })
                EngineHost.AddToPrefab(lineup, panel);
            foreach (Type tab in new[] { typeof(LineupCardBagTabGK), typeof(LineupCardBagTabDF), typeof(LineupCardBagTabMF), typeof(LineupCardBagTabFW), typeof(LineupCardBagTabRent) })
                EngineHost.AddToPrefab(lineup, "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
            EngineHost.EmptyInPrefab("LineupBoard", "lastSelectedBtn_");   // one of those tabs, which its Awake sets (a blank tab there was one of no position)
            // Each mode's lineup board holds its tactics and formation area in its right part, two levels down (the area's
            // boards open in the board's canvas, over the board, and find the board above them).
            foreach (var board in new[] { Tuple.Create(lineup, typeof(TacticAndFormationArea)), Tuple.Create("Prefabs/UI/Lineup/PRIVORALineupBoard", typeof(PRIVORATacticAndFormationArea)) })
            {
                if (board.Item2 == typeof(PRIVORATacticAndFormationArea)) EngineHost.RegisterPrefab(board.Item1, typeof(PRIVORALineupBoard));
                EngineHost.AddToPrefab(board.Item1, "rightPart_/tactics");
                EngineHost.AddToPrefab(board.Item1, "rightPart_/tactics/tacticAndFormationArea", board.Item2);
            }
            // The KOF formation control sits beside that area: it finds the board above it and opens the formation board
            // three levels up, in the board.
            EngineHost.AddToPrefab(lineup, "rightPart_/tactics/changeFormation", typeof(ChangeFormation));
            // A formation's boost board belongs to the formation item that opens it, which the code hands it
            // (ChangeFormationBoardItem.cs:265): its prefab holds none (a blank there was an item outside any lineup board).
            EngineHost.EmptyInPrefab("ChangeFormationDiamondBoard", "boardParent_");
            // The PRIVORA lineup's bench list (card items) scrolls in a scroll view with its vertical scroll bar (set back to
            // the top before the list is built).
            const string privoraLineup = "Prefabs/UI/Lineup/PRIVORALineupBoard";
            EngineHost.AddToPrefab(privoraLineup, "warpContent", typeof(DFCUIWarpContent));
            EngineHost.AddToPrefab(privoraLineup, "warpContent/goItemPrefab", typeof(PRIVORACardItem));   // a bench card's row
            // Its position tabs, which narrow the bench, sit in the list that its selector button opens and a tab's pick
            // hides (togglesBG_). The rent tab is not among them: its bench is none, which the list can't take
            // (PRIVORALineupBoard.cs:767).
            foreach (Type tab in new[] { typeof(PRIVORALineupCardBagTabAll), typeof(PRIVORALineupCardBagTabGK), typeof(PRIVORALineupCardBagTabDF),
                    typeof(PRIVORALineupCardBagTabMF), typeof(PRIVORALineupCardBagTabFW) })
                EngineHost.AddToPrefab(privoraLineup, "togglesBG_/" + tab.Name, typeof(Image), typeof(Button), tab);
            // The tabbed boards' last tab is one of their tabs, which their Awake picks: their prefabs hold no other (a
            // blank one was found among the tabs, and its tap threw at PRIVORALineupBoard.cs:990).
            foreach (string board in new[] { "PRIVORALineupBoard", "PRIVORACardAllBoard", "PRIVORATaskBoard" }) EngineHost.EmptyInPrefab(board, "lastSelectedBtn_");
            // Its items board lists the club's armors, skill books and props, one cell per row (PRIVORALineupItemsBoard.cs:299).
            EngineHost.AddToPrefab(privoraLineup, "PRIVORALineupItemsBoard_/warpContent/goItemPrefab", typeof(PRIVORALineupItemsBoardCell));
            // The lineup board of a card item, of the buy, sell and reward boards, of a card's tip and of the prop board is the
            // one showing them, which the code hands them (PRIVORALineupBoard.cs:780, PRIVORALineupArea.cs:42, their loadData,
            // the cards' cardClick, setPRIVORALineupBoard): their prefabs hold none (a blank there was a whole board of its own,
            // running, that took the lineup board's pushes over and dropped them when it closed).
            foreach (string[] holder in new[] { new[] { "PRIVORACardItem", "lineupBoard" }, new[] { "PRIVORABuyCardItemBoard", "privoRaLineupBoard" },
                new[] { "PRIVORASellCardItemBoard", "privoRaLineupBoard" }, new[] { "PRIVORAChooseRewardBoard", "privoRaLineupBoard" },
                new[] { "PRIVORALineupCardTip", "privoRaLineupBoard" }, new[] { "PRIVORAPropChangeCard", "privoRaLineupBoard_" } })
                EngineHost.EmptyInPrefab(holder[0], holder[1]);
            // A card's tip shows its four items (three armors and a skill book, PRIVORAPlayerClubData.ClubLineups.cs:242), a slot each.
            EngineHost.SizeInPrefab("PRIVORALineupCardTip", "privoRaLineupCardTipItems", 4);
            // So does a card on another club's lineup board (PRIVORARankCardItem.loadArmorImage), a background and a picture each.
            foreach (string slots in new[] { "armorBgImg", "armorImg" }) EngineHost.SizeInPrefab("PRIVORARankCardItem", slots, 4);
            EngineHost.AddToPrefab(privoraLineup, "warpContent/scrollRect", typeof(ScrollRect));
            EngineHost.AddToPrefab(privoraLineup, "warpContent/scrollRect/verticalScrollbar", typeof(Scrollbar));
            EngineHost.LinkInPrefab(privoraLineup, "", "warpContent", "warpContent");
            EngineHost.LinkInPrefab(privoraLineup, "warpContent", "scrollRect", "warpContent/scrollRect");
            EngineHost.LinkInPrefab(privoraLineup, "warpContent/scrollRect", "m_VerticalScrollbar", "warpContent/scrollRect/verticalScrollbar");
            // The PRIVORA lineup board's top bar (a room match's rounds, shop and countdown) is its child and refers back to it;
            // its shop lock shows one of two sprites (open, locked).
            EngineHost.AddToPrefab("Prefabs/UI/Lineup/PRIVORALineupBoard", "privoRaLineupBoardTop_", typeof(PRIVORALineupBoardTop));
            EngineHost.LinkInPrefab("Prefabs/UI/Lineup/PRIVORALineupBoard", "", "privoRaLineupBoardTop_", "privoRaLineupBoardTop_");
            EngineHost.LinkInPrefab("Prefabs/UI/Lineup/PRIVORALineupBoard", "privoRaLineupBoardTop_", "privoRaLineupBoard", "");
            EngineHost.SetInPrefab("Prefabs/UI/Lineup/PRIVORALineupBoard", "privoRaLineupBoardTop_", "lockSprite",
                new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) });
            // The lineup board's panels of the practice's opponent, the custom match and the tower's step start hidden: each
            // shows only in its mode (setPracticeData, setCustom, setTowerData). So does the tower buff button of another
            // club's lineup board (setTowerBuffId).
            foreach (string panel in new[] { "privoRaPracticeBattle_", "privoRaCustomBattle", "towerBattleBoard_" })
                EngineHost.SetInPrefab(privoraLineup, panel, "active", false);
            EngineHost.SetInPrefab("Prefabs/UI/Lineup/PRIVORARankLineupBoard", "towerBuffButton_", "active", false);
            // A lineup fetter's detail board closes with the close control of its art (the fetter guide's step 10416 is
            // closed by it, PRIVORABoardCloseController.cs:55).
            EngineHost.RegisterPrefab("Prefabs/UI/Lineup/PRIVORALineUpFetterDetailBoard", typeof(PRIVORALineUpFetterDetailBoard));
            EngineHost.AddToPrefab("Prefabs/UI/Lineup/PRIVORALineUpFetterDetailBoard", "closeButton", typeof(Button), typeof(PRIVORABoardCloseController));
            // A fetter badge lights in one of its two kinds' sprites (PRIVORACardFetter type 1 or 2).
            EngineHost.SizeInPrefab("PRIVORALineUpFetterItem", "lights_", 2);
            // The PRIVORA qualify loading board lists the eight clubs of the room, one row each.
            const string qualifyLoading = "Prefabs/UI/Lineup/PRIVORAQualifyLoadingBoard";
            EngineHost.RegisterPrefab(qualifyLoading, typeof(PRIVORAQualifyLoadingBoard));
            EngineHost.AddToPrefab(qualifyLoading, "rank", typeof(RectTransform));
            for (int row = 0; row < 8; row++) EngineHost.AddToPrefab(qualifyLoading, "rank/" + row, typeof(PRIVORALoadingRankPlayerInfo));
            EngineHost.LinkInPrefab(qualifyLoading, "", "rankRectTransform", "rank");
            // The card bag's tabs (by the index each marks: lineup, the four positions, recruits, rented) and the marker
            // each lights.
            const string cardBag = "Prefabs/UI/DynamicReading/CardBagBoard";
            EngineHost.RegisterPrefab(cardBag, typeof(CardBagBoard));
            EngineHost.AddToPrefab(cardBag, "tabs");
            var marks = new List<string>();
            foreach (Type tab in new[] { typeof(CardBagTabHave), typeof(CardBagTabGK), typeof(CardBagTabDF), typeof(CardBagTabMF), typeof(CardBagTabFW),
                    typeof(CardBagTabRecruit), typeof(CardBagTabRent) })
            {
                EngineHost.AddToPrefab(cardBag, "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
                EngineHost.AddToPrefab(cardBag, "tabs/" + tab.Name + "/select");
                marks.Add("tabs/" + tab.Name + "/select");
            }
            EngineHost.LinkInPrefab(cardBag, "", "btnsSelect_", marks.ToArray());
            // The position tabs list the bag's cards in a warp list of releasable cards, in the scroll view that the
            // lineup tab hides (so that the list's unloaded row is not among the rows that the bag refreshes on its return).
            EngineHost.AddToPrefab(cardBag, "UIWarpScroll_/warp", typeof(UIWarpContent));
            EngineHost.LinkInPrefab(cardBag, "", "UIWarpContentTrans_", "UIWarpScroll_/warp/content");   // emptied before each tab's list
            // Each row is a button: a tap opens its card's info board.
            EngineHost.AddToPrefab(cardBag, "UIWarpScroll_/warp/goItemPrefab", typeof(Button), typeof(CardBagRelease));
            // A bag card that can be released shows its lock state with one of two sprites.
            var lockSprites = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) };
            EngineHost.SetInPrefab(cardBag, "UIWarpScroll_/warp/goItemPrefab", "lockSprite_", lockSprites);
            // Their batch release button is the panel (batchRelease_) that the code shows once such a list fills.
            EngineHost.LinkInPrefab(cardBag, "", "batchRelease_", "btnBatchRelease_");
            // The batch release board of a card row and of the card's detail is the one listing them, which the code hands
            // them (BatchReleaseBoard.cs:86, BatchReleaseCardItem.cs:49): their prefabs hold none (a blank there was a
            // board of its own in each row, whose release button threw at BatchReleaseBoard.cs:24).
            foreach (string holder in new[] { "BatchReleaseCardItem", "BatchReleaseCardItemDetail" }) EngineHost.EmptyInPrefab(holder, "boardParent");
            // A card's info board holds its experience panel and its six armours and six free armours, one slot each.
            const string ballerInfo = "Prefabs/UI/DynamicReading/BallerInfoBoard";
            EngineHost.RegisterPrefab(ballerInfo, typeof(BallerInfoBoard));
            EngineHost.AddToPrefab(ballerInfo, "ballerExpCardBoard", typeof(BallerExpCardBoard));
            // The debug level button shows the card's id in its second label.
            EngineHost.AddToPrefab(ballerInfo, "debugAddLevel_", typeof(Image), typeof(Button));
            foreach (string label in new[] { "label", "cardId" }) EngineHost.AddToPrefab(ballerInfo, "debugAddLevel_/" + label, typeof(Text));
            EngineHost.LinkInPrefab(ballerInfo, "", "debugAddLevel_", "debugAddLevel_");
            foreach (var slots in new[] { Tuple.Create("armorsTran_", typeof(ArmorUI)), Tuple.Create("freeArmorsTran_", typeof(FreeArmorUI)) })
            {
                EngineHost.AddToPrefab(ballerInfo, slots.Item1);
                for (int i = 0; i < 6; i++)
                {
                    // Each slot is a button; its wearing states are panels with a label.
                    string slot = slots.Item1 + "/" + i;
                    EngineHost.AddToPrefab(ballerInfo, slot, typeof(Image), typeof(Button), slots.Item2);
                    foreach (string state in new[] { "rectHaveWearing_", "rectHaveWearingLevelNotEnouth_", "rectNoWearing_" })
                    {
                        if (slots.Item2 == typeof(FreeArmorUI) && state != "rectNoWearing_") continue;
                        EngineHost.AddToPrefab(ballerInfo, slot + "/" + state);
                        EngineHost.AddToPrefab(ballerInfo, slot + "/" + state + "/label", typeof(Text));
                        EngineHost.LinkInPrefab(ballerInfo, slot, state, slot + "/" + state);
                    }
                }
                EngineHost.LinkInPrefab(ballerInfo, "", slots.Item1, slots.Item1);
            }
            // Its star-up output board shows an item's making in a queue of steps, cloned from the first one, and where an
            // item drops in three stage buttons (outCome1 to 3), beside the debug button that shows the item's id in its
            // second label; its free armour board's type toggles are named by the type each shows (0: all, then types 1 to
            // 6, ShowByType's order).
            // Its root holds the Image that an unworn armour's info board turns off as it opens the board beside it
            // (ArmorInfoBoard.cs:213).
            EngineHost.RegisterPrefab("ArmorOutputBoard", typeof(Image));
            EngineHost.AddToPrefab("ArmorOutputBoard", "comQueue_/0", typeof(ArmorComDisplayItem));
            for (int i = 0; i < 3; i++) EngineHost.AddToPrefab("ItemOutputs", "outcomes_/" + i, typeof(Button), typeof(ItemOutCome));
            EngineHost.AddToPrefab("ItemOutputs", "debugGetButton_/itemId", typeof(Text));
            const string freeArmors = "Prefabs/UI/DynamicReading/BallerFreeArmorsBoard";
            EngineHost.RegisterPrefab(freeArmors, typeof(BallerFreeArmorsBoard));
            EngineHost.EmptyInPrefab("BallerInfoBoard", "ballerFreeArmorsBoard_");   // the info board makes it as it wakes
            EngineHost.EmptyInPrefab("BallerFreeArmorsBoard", "freeArmorTypeToggles_");
            EngineHost.AddToPrefab(freeArmors, "types", typeof(ToggleGroup));
            string[] armorTypes = Enumerable.Range(0, 7).Select(i => "types/" + i).ToArray();
            foreach (string type in armorTypes)
            {
                EngineHost.AddToPrefab(freeArmors, type, typeof(Toggle));
                EngineHost.LinkInPrefab(freeArmors, type, "m_Group", "types");
            }
            EngineHost.LinkInPrefab(freeArmors, "", "freeArmorTypeToggles_", armorTypes);
            // The enchant board holds the chosen card's six armour slots (cardContext_, hidden until a card is chosen), an
            // EnchantAmor each; what it shows once an armour is picked (EnchantBoard.setCurrentArmor) starts hidden too: the
            // bag's materials (its list in itemsContext_), the confirm and one-key buttons and the money and diamond counts,
            // each in a panel of its own.
            for (int i = 0; i < 6; i++) EngineHost.AddToPrefab("EnchantBoard", "cardContext_/" + i, typeof(EnchantAmor));
            EngineHost.AddToPrefab("EnchantAmor", "avatar_/enchantAmorButton_");   // a slot's button is its armour's icon, hidden where the card wears none
            EngineHost.AddToPrefab("EnchantBoard", "itemsContext_/itemsList_");
            EngineHost.AddToPrefab("EnchantBoard", "itemsContentButton_/itemsContentText_");   // the hint that stands in the bag's place
            InPanel("EnchantBoard", "money_");
            InPanel("EnchantBoard", "diamond_");
            foreach (string shown in new[] { "cardContext_", "itemsContext_", "confirmButton_", "oneKeyButton_", "money_Panel", "diamond_Panel" })
                EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/EnchantBoard", shown, "active", false);
            // The PRIVORA coach board lists the coaches without a post in a warp list.
            EngineHost.RegisterPrefab("Prefabs/UI/Coach/PRIVORACoachBoard", typeof(PRIVORACoachBoard));
            EngineHost.AddToPrefab("Prefabs/UI/Coach/PRIVORACoachBoard", "warpContent", typeof(DFCUIWarpContent));
            EngineHost.AddToPrefab("Prefabs/UI/Coach/PRIVORACoachBoard", "warpContent/goItemPrefab", typeof(PRIVORACoachItem));
            EngineHost.LinkInPrefab("Prefabs/UI/Coach/PRIVORACoachBoard", "", "contentTrans_", "warpContent/content");
            EngineHost.AddToPrefab("Prefabs/UI/Coach/PRIVORACoachBoard", "closeButton", typeof(Button), typeof(PRIVORABoardCloseController));
            // A post's coach shows his skill in the slot that an empty post clears (coachSkillTrans_, PRIVORACoachTopItem.cs:46).
            EngineHost.AddToPrefab("PRIVORACoachTopItem", "coachSkillTrans_/privoRaCoachSkillItem_");
            // Its own-coach buttons sit in the own coach's panel, which an empty post hides (self_, PRIVORACoachTopItem.cs:31).
            foreach (string button in new[] { "btnChiefCoach_", "btnAssistant_", "btnDecompose_" }) EngineHost.AddToPrefab("PRIVORACoachTopItem", "self_/" + button);
            // The lineup's coach tip shows no skill (PRIVORACoachCommonItem.cs:48): its empty post hides nothing, and the
            // coach's details (its icon's) show his skill.
            EngineHost.EmptyInPrefab("PRIVORALineUpCoachTipItem", "privoRaCoachSkillItem_");
            // A coach's row (each kind of PRIVORACoachCommonItem) and his details hold a bonus line for each position a
            // coach may boost (GK to RW), which their code fills in a loop from the coach's positions.
            int coachPositions = Enum.GetValues(typeof(PRIVORACardPostion)).Cast<int>().Count(p => p > 0);
            foreach (string coachView in new[] { "PRIVORACoachCommonItem", "PRIVORACoachDetailBoard", "PRIVORALineUpCoachDetailBoard" })
                EngineHost.SizeInPrefab(coachView, "buffs_", coachPositions);
            // The PRIVORA card catalogue's channel toggles, each named after its channel (cards on at first).
            const string cardAll = "Prefabs/UI/CardAll/PRIVORACardAllBoard";
            EngineHost.RegisterPrefab(cardAll, typeof(PRIVORACardAllBoard));
            EngineHost.AddToPrefab(cardAll, "channels", typeof(PRIVORACardTogleBoard));
            string[] channels = Enum.GetNames(typeof(PRIVORACardAllChannel)).Select(c => "channels/" + c).ToArray();
            foreach (string channel in channels) EngineHost.AddToPrefab(cardAll, channel, typeof(Toggle));
            EngineHost.LinkInPrefab(cardAll, "channels", "toggleTabs_", channels);
            EngineHost.SetInPrefab(cardAll, "channels/" + PRIVORACardAllChannel.ToggleCard, "isOn", true);
            // Its quality tabs, each lighting the selection mark its showSelect names (btnSelects_ 0 to 5).
            EngineHost.AddToPrefab(cardAll, "tabs");
            foreach (Type tab in new[] { typeof(PRIVORACardAllTabAll), typeof(PRIVORACardAllTabNormal), typeof(PRIVORACardAllTabAmateur), typeof(PRIVORACardAllTabStar),
                    typeof(PRIVORACardAllTabMaster), typeof(PRIVORACardAllTabLegend), typeof(PRIVORACardAllTabGodCard), typeof(PRIVORACardAllTabDiamondCard) })
                EngineHost.AddToPrefab(cardAll, "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
            EngineHost.SizeInPrefab("PRIVORACardAllBoard", "btnSelects_", 6);
            // The board and each of its cards hide a quality badge with the panel that holds it.
            EngineHost.AddToPrefab(cardAll, "badge");
            EngineHost.AddToPrefab(cardAll, "badge/qualityBadge_");
            EngineHost.RegisterPrefab("Prefabs/UI/CardAll/PRIVORACardAllItem", typeof(PRIVORACardAllItem));
            EngineHost.AddToPrefab("Prefabs/UI/CardAll/PRIVORACardAllItem", "badge");
            EngineHost.AddToPrefab("Prefabs/UI/CardAll/PRIVORACardAllItem", "badge/qualityBadge_");
            // The KOF card catalogue lists its cards in a warp list of catalogue rows; each of its award slots (the five
            // steps' and the composed one) holds the button that its code finds in it.
            WarpList("CardAllBoard", "", typeof(UIWarpContent), typeof(CardAllItem));
            // Its tabs (the cards of a grade or of a series), each listed anew in that list's content (conten_, which the
            // board empties first), and its search's choice of what a keyword names, a toggle each in CardScreeType's order
            // (name, country, club, position), one on at a time.
            Tabs("CardAllBoard", typeof(CardAllTabAll), typeof(CardAllTabNormal), typeof(CardAllTabAmateur), typeof(CardAllTabStar), typeof(CardAllTabMaster),
                typeof(CardAllTabLegend), typeof(CardAllTabGodCard), typeof(CardAllTabDiamondCard), typeof(CardSeriesTabYouWen), typeof(CardSeriesTabYinHe),
                typeof(CardSeriesTabYuZhou), typeof(CardSeriesLiwupu));
            const string cardAllKof = "Prefabs/UI/DynamicReading/CardAllBoard";
            EngineHost.LinkInPrefab(cardAllKof, "", "conten_", "list/content");
            EngineHost.AddToPrefab("CardAllBoard", "toggles_", typeof(ToggleGroup), typeof(ToggleGroupController));
            foreach (string screen in Enum.GetNames(typeof(CardScreeType)))
            {
                EngineHost.AddToPrefab("CardAllBoard", "toggles_/" + screen, typeof(Toggle));
                EngineHost.LinkInPrefab(cardAllKof, "toggles_/" + screen, "m_Group", "toggles_");
            }
            EngineHost.AddToPrefab("CardAllAwardItem", "button", typeof(Button));
            // An award's confirm board stands over the catalogue and hides nothing behind it: its claim reloads the award
            // panel that it finds there.
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/CardAllAwardConfirm", "", "hideBackward", false);
            // So does a cup's prompt for more tries: its buy refreshes the cup board that it finds beside it.
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/CupMatchTimeTitle", "", "hideBackward", false);
            // The tactics boards of both modes: the attack's five toggles and the defence's three, each row in its group; the
            // pass style buttons (side, left, right) with their labels; each toggle's plain and chosen labels (attack's, then
            // defence's); the descriptions of the attacks and defences (art text, blank here).
            Tactics("Prefabs/UI/DynamicReading/TacticsSettingBorad", typeof(TacticsSettingBorad), typeof(ToggleGroupController));
            Tactics("Prefabs/UI/Lineup/PRIVORATacticsSettingBorad", typeof(PRIVORATacticsSettingBorad), typeof(PRIVORAToggleGroupController));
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
            // Both modes' players: their walk and run clips move them by the speeds their animators are given (a keeper
            // moves by them alone), and a keeper's animator enters its goal kick when the kick amount is raised (the goal
            // kick waits for it).
            EngineHost.SetAnimatorLocomotion("ForwardAmount", "LateralAmount");
            EngineHost.AddAnimatorTransition("GoalKeeperKickAmount", 0f, "Keeper.GoalKick");
            // The match's end boards and the lists of art they show (result effects: win, draw, loss; stars).
            Board(typeof(SecondHalfEnd), L("resultFx_", 3));
            // The new club's opening guides: the boards and captions they fade are art (images).
            foreach (Tuple<Type, string[]> guide in new[] { Tuple.Create(typeof(GuideStep1_0), new[] { "rightBoard" }),
                Tuple.Create(typeof(GuideStep1_2), new[] { "rightBoard" }), Tuple.Create(typeof(GuideStep1_1), new[] { "year", "VS", "adress" }) })
            {
                EngineHost.RegisterPrefab("Prefabs/UI/DynamicReading/" + guide.Item1.Name, typeof(RectTransform), guide.Item1);
                foreach (string art in guide.Item2) EngineHost.AddToPrefab("Prefabs/UI/DynamicReading/" + guide.Item1.Name, art, typeof(Image));
            }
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
            // The guild league's result board's parts each hold the board.
            foreach (string part in new[] { "leftData_", "middleData_", "rightData_", "share_" })
                EngineHost.LinkInPrefab("Prefabs/UI/DynamicReading/GuildLeagueResultBoard", part, "guildLeagueResultBoard_", "");
            // The career and golden awards boards' confirm buttons call them by name (the others wire their own).
            EngineHost.CallInPrefab("Prefabs/UI/DynamicReading/GameResultBoard", "confirmButton_", "onClick", "", "StartCoroutine", "confirmOK");
            EngineHost.CallInPrefab("Prefabs/UI/DynamicReading/GoldenAwardsMatchResultBoard", "confirmButton_", "onClick", "", "confirmClick");
            // The practice board's background for each tier, and its opponent card's texts of the attack kinds and defence ids.
            EngineHost.SizeInPrefab("PRIVORAPracticeBoard", "bgSprite", 3);
            EngineHost.SizeInPrefab("PRIVORAPracticeCell", "attackDescTxt_", Enum.GetValues(typeof(PRIVORATacticsfTipAttackMaxType)).Length);
            EngineHost.SizeInPrefab("PRIVORAPracticeCell", "defensekDescTxt_", 3);
            // The tactics tip (another club's lineup board's) holds a text per attack kind and per defence, and a picture per
            // attack kind and per defence but None (PRIVORATacticsfTip.loadData).
            int attacks = Enum.GetValues(typeof(PRIVORATacticsfTipAttackMaxType)).Length, defences = Enum.GetValues(typeof(PRIVORATacticsDefenseType)).Length;
            EngineHost.SizeInPrefab("PRIVORATacticsfTip", "attackDescTxt_", attacks);
            EngineHost.SizeInPrefab("PRIVORATacticsfTip", "defensekDescTxt_", defences);
            EngineHost.SizeInPrefab("PRIVORATacticsfTip", "attackDescSprite_", attacks - 1);
            EngineHost.SizeInPrefab("PRIVORATacticsfTip", "defensekDescSprite_", defences - 1);
            // The KOF tactics tip (a club's lineup board's) holds a text per attack kind and per defence (TacticsfTip.loadData).
            EngineHost.SizeInPrefab("TacticsfTip", "attackDescTxt_", Enum.GetValues(typeof(TacticsAttackMaxType)).Length);
            EngineHost.SizeInPrefab("TacticsfTip", "defensekDescTxt_", Enum.GetValues(typeof(TacticsDefenseType)).Length);
            // A card's tip (a club's lineup board's, the shop's, the rent cards') holds an icon, a name and a row of cards per
            // link of the card's six (CardBase.cardFetterAllInfo, LineupCardTip.setFatterInfo).
            foreach (string slots in new[] { "fetterImages_", "fetterNames_", "fetters_" }) EngineHost.SizeInPrefab("LineupCardTip", slots, 6);
            // Its armour tab holds one for each of the card's six free armour slots (Card.getFreeArmorItem 1 to 6, LineupCardTip.setFreeArmorInfo).
            EngineHost.SizeInPrefab("LineupCardTip", "freeArmorItems_", 6);
            // A qualifying tier's five stars, and the 2v2 lineup board's, the qualifying board's and their season award
            // board's season art (the stand-in's season 1).
            EngineHost.SizeInPrefab("PRIVORAQualifyStar", "stars", 5);
            EngineHost.SizeInPrefab("PRIVORADoubleRowLineupBoard", "seasonObj", 1);
            EngineHost.SizeInPrefab("PRIVORAQualifyBoard", "seasonObj", 1);
            EngineHost.SizeInPrefab("PRIVORAQualifyAwardBoard", "seasonObj", 1);
            // The practice board's globe holds only its stage markers (it clears them on each tier): the sphere they turn
            // with, the centre point that picks the stage and the opponent card sit beside it in the board.
            const string practice = "Prefabs/UI/Practice/PRIVORAPracticeBoard";
            EngineHost.RegisterPrefab(practice, typeof(RectTransform), typeof(PRIVORAPracticeBoard));
            foreach (var part in new[] { Tuple.Create("sphere", "sphereTrans_", typeof(Transform)), Tuple.Create("centerPoint", "centerPointTrans_", typeof(Transform)),
                Tuple.Create("practiceCell", "privoRaPracticeCell", typeof(PRIVORAPracticeCell)) })
            {
                EngineHost.AddToPrefab(practice, part.Item1, part.Item3);
                EngineHost.LinkInPrefab(practice, "privoRaPracticeAvatars", part.Item2, part.Item1);
            }
            // The tower board's steps are the items its art holds in its content (the first step here).
            EngineHost.RegisterPrefab("Prefabs/UI/Hotspot/Tower/PRIVORAClimbTowerBoard", typeof(RectTransform), typeof(PRIVORAClimbTowerBoard));
            EngineHost.AddToPrefab("Prefabs/UI/Hotspot/Tower/PRIVORAClimbTowerBoard", "ContentTrans_/step1", typeof(PRIVORAClimbTowerItem));
            // The career boards (normal and elite) show their other objects while their close button is their last one
            // (AutoEnableChildrenBehaviour), which switches the other board in with the child it finds as "SwitthButton".
            // A globe holds only its leagues' markers (it clears them on return from a match): the sphere they turn with,
            // the centre point that picks the league and the league's card sit beside it; the card holds the league's
            // stages in a list whose scroll view holds its scroll bar, and its star awards' items are buttons.
            foreach (Type[] board in new[] { new[] { typeof(CareerMatchBoard), typeof(LeagueAvatars), typeof(CareerMatchContent), typeof(CareerBigAwardItem) },
                new[] { typeof(EliteCarrerMatchBoard), typeof(EliteCarrerLeagueAvatars), typeof(EliteCarrerMatchContent), typeof(EliteCareerBigAwardItem) } })
            {
                bool elite = board[0] == typeof(EliteCarrerMatchBoard);
                string career = "Prefabs/UI/DynamicReading/" + board[0].Name, list = "content/leagueClubContent_/view/leagueClubList_";
                EngineHost.RegisterPrefab(career, typeof(RectTransform), board[0]);
                // The globe's fields and the parts they name.
                string[] globe = { "sphereTrans_", "centerPointTrans_", elite ? "eliteCarrerMatchContent_" : "careerMatchContent_", elite ? "eliteCarrerLeagueClubList" : "leagueClubList_" };
                foreach (string field in globe) EngineHost.EmptyInPrefab(board[1].Name, field);
                EngineHost.AddToPrefab(career, "sphere", typeof(Transform));
                EngineHost.AddToPrefab(career, "centerPoint", typeof(Transform));
                EngineHost.AddToPrefab(career, "globe", board[1]);
                EngineHost.AddToPrefab(career, "content", board[2]);
                EngineHost.AddToPrefab(career, "content/leagueClubContent_/view");
                EngineHost.AddToPrefab(career, list);
                EngineHost.AddToPrefab(career, "content/leagueClubContent_/scrollbar", typeof(Scrollbar));
                EngineHost.AddToPrefab(career, "SwitthButton", typeof(Button), typeof(SwitchLevel));
                EngineHost.AddToPrefab(career, "closeButton", typeof(Button), typeof(CCBoardCloseController));
                string[] parts = { "sphere", "centerPoint", "content", list };
                for (int i = 0; i < globe.Length; i++) EngineHost.LinkInPrefab(career, "globe", globe[i], parts[i]);
                EngineHost.RegisterPrefab(board[3].Name, typeof(Button), board[3]);
            }
            EngineHost.RegisterPrefab("League2D", typeof(Image), typeof(League2D));
            EngineHost.AddToPrefab("NumberFX", "label", typeof(Text));   // a floating text (the switch's) shows its label
            EngineHost.AddToPrefab("PRIVORANumberFX", "label", typeof(Text));   // the match points counter's "+n" shows its label
            // A stage shows its two first-win rewards and its stars (a star panel holds its three stars); the normal
            // stage board's start button starts the match.
            EngineHost.SizeInPrefab("LeagueClubItem", "leagueFirstDropItem_", 2);
            EngineHost.SizeInPrefab("EliteCarrerLeagueClubItem", "leagueFirstDropItem_", 2);
            for (int i = 0; i < 3; i++) EngineHost.AddToPrefab("StarPanel", "star" + i, typeof(Image));
            const string stage = "Prefabs/UI/DynamicReading/CareerSmallMatchBoard";
            EngineHost.RegisterPrefab(stage, typeof(RectTransform), typeof(CareerSmallMatchBoard));
            EngineHost.AddToPrefab(stage, "startButton_", typeof(Button));
            EngineHost.CallInPrefab(stage, "startButton_", "onClick", "", "StartCoroutine", "startGame");
            // A stage's rank board (normal and elite) picks the rows it lists by its tabs (fastest, goal difference, lowest
            // strength), each with the label whose colour marks the tab chosen.
            foreach (Type tab in new[] { typeof(CareerMatchRankTabFast), typeof(CareerMatchRankTabHightGoal), typeof(CareerMatchRankTabLowStrength) })
            {
                EngineHost.AddToPrefab("CareerMatchRankBoard", tab.Name, typeof(Image), typeof(Button), tab);
                EngineHost.AddToPrefab("CareerMatchRankBoard", tab.Name + "/label", typeof(Text));
            }
            // The golden awards board tints its three slots' images and hides their lineup buttons' images.
            for (int i = 1; i <= 3; i++)
            {
                EngineHost.AddToPrefab("GoldenAwardsBoard", "slotItem" + i + "_", typeof(SlotItem), typeof(Image));
                EngineHost.AddToPrefab("GoldenAwardsBoard", "enterLineupButton" + i + "_", typeof(Button), typeof(Image));
            }
            // The young cup board's badges over the bracket, each with the canvas and depth it turns off under the stage board.
            foreach (string badge in new[] { "playerWin", "playerWin2", "npcFCBaLiWin", "npcBaSaBduiWin", "playerGuanJun", "npcBaSaBDuiWin2", "npcWeiErGangWin" })
                EngineHost.AddToPrefab("YoungCupMatchBoard", badge, typeof(Canvas), typeof(UIDepth));
            // The golden awards' rate picker: its rate item (one a GoldenRote row) is the button it wires on itself.
            EngineHost.AddToPrefab("GoldedAwardsRote", "goldedAwardsRoteItems_ (0)", typeof(GoldedAwardsRoteItem), typeof(Button));
            // The topspeed and young cup stage boards' start buttons call their start by name (as the guide's step does).
            foreach (Type stageBoard in new[] { typeof(TopspeedSmallMatchBoard), typeof(YoungCupSmallMatchBoard) })
            {
                Board(stageBoard);
                EngineHost.AddToPrefab("Prefabs/UI/DynamicReading/" + stageBoard.Name, "startButton_", typeof(Button));
                EngineHost.CallInPrefab("Prefabs/UI/DynamicReading/" + stageBoard.Name, "startButton_", "onClick", "", "StartCoroutine", "startGame");
            }
            // The stay canvas keeps its parent across scenes, so its prefab holds it on a child of the root canvas.
            EngineHost.RegisterPrefab("Prefabs/UI/UICanvasStay", typeof(Canvas));
            EngineHost.AddToPrefab("Prefabs/UI/UICanvasStay", "UICanvasStay", typeof(UICanvasStay));
            // The rank board holds the panel of each of its tabs (the objects its fields name where it has one).
            foreach (Type panel in new[] { typeof(RankHomePageBoard), typeof(LeaguematchLogBoard), typeof(LeagueShotBoard),
                    typeof(GuildLeagueRankBoard), typeof(GuildRankingsBoard), typeof(ScoreRankBoard) })
                EngineHost.AddToPrefab("RankBoard", panel.Name, panel);
            EngineHost.AddToPrefab("RankBoard", "WorldRankList", typeof(WorldRankBoard));
            WarpList("RankBoard", "WorldRankList/", typeof(UIWarpContent), typeof(RankWorldRankInfo));
            // So is the cup ranks' panel, of cup rank rows.
            WarpList("RankBoard", "ScoreRankBoard/", typeof(UIWarpContent), typeof(CrossCupRankInfo));
            // A world or cup rank row holds its name backgrounds: self's, the others', its own club's and ranks 1 to 3's (4 + rank).
            foreach (string row in new[] { "RankWorldRankInfo", "CrossCupRankInfo" }) EngineHost.SizeInPrefab(row, "nameBg", 8);
            // A guild rank row holds a crown for each of the first three ranks and a background for each position.
            EngineHost.SizeInPrefab("RankSociety", "crowns_", 3);
            EngineHost.SizeInPrefab("RankSociety", "bgGroup_", Enum.GetValues(typeof(SocietyPos)).Length);
            // So do the other rank rows (crowns_[i] or ranks_[i] for rank i + 1): the PRIVORA guild's, the ladder's and tactician's
            // (their RankIndexShow), the PRIVORA rank board home page's, the tower's and the guild leagues'.
            foreach (string row in new[] { "PRIVORARankSociety", "RankIndexShow", "PRIVORARankHomePageItem", "PRIVORATowerRankCell" }) EngineHost.SizeInPrefab(row, "crowns_", 3);
            foreach (string row in new[] { "GuildLeagueRankItem", "PRIVORAGuildLeagueRankItem" }) EngineHost.SizeInPrefab(row, "ranks_", 3);
            EngineHost.AddToPrefab("RankBoard", "qualiying", typeof(QualiyingRankBorad));
            EngineHost.AddToPrefab("RankBoard", "PKRankList", typeof(RankPKMatchBoard));
            // The ladder's battle confirm board holds a title background and a button sprite for each battle kind.
            EngineHost.SizeInPrefab("LadderTournamentBattleConfirmBoard", "bgGroups_", Enum.GetValues(typeof(LadderBattleType)).Length);
            EngineHost.SizeInPrefab("LadderTournamentBattleConfirmBoard", "btnGroups_", Enum.GetValues(typeof(LadderBattleType)).Length);
            // The KOF guild board's league panel starts hidden: its tab shows it (and it loads the league then).
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/GuildInfoBoard", "guildLeagueBoard_", "active", false);
            // Its task panel's selected task is the row the player picks (SelectGuildTask.loadData sets it): none in the prefab.
            EngineHost.EmptyInPrefab("SelectGuildTask", "selectGuildTaskItem_");
            // An approval row's guild board is the one it is shown in, found in its parents: none in the prefab.
            foreach (string item in new[] { "GuildCheckMangerItem", "PRIVORAGuildCheckMangerItem" }) EngineHost.EmptyInPrefab(item, "guildInfoBoard_");
            // The guild league's sign-up button holds a background for the unsigned and each of its three teams.
            EngineHost.SizeInPrefab("GuildLeagueSignUpTeamItem", "ButtonBg_", 4);
            // So does its fight panel's team button, and a selected look for each.
            EngineHost.SizeInPrefab("GuildLeagueBattleTeamItem", "ButtonBg_", 4);
            EngineHost.SizeInPrefab("GuildLeagueBattleTeamItem", "SelectButtonBg_", 4);
            // A guild's side of the fight panel holds its season's points in a group of their own, which it shows at the end.
            EngineHost.AddToPrefab("GuildLeaguePlayerInfo", "TotalPoints", typeof(RectTransform));
            EngineHost.AddToPrefab("GuildLeaguePlayerInfo", "TotalPoints/TotalSocietyLeaguePoints_", typeof(Text));
            // The PK match board's schedule is a warp list of its fixtures.
            EngineHost.AddToPrefab("PKMatchBorad", "schedulewarpContent", typeof(UIWarpContent));
            EngineHost.AddToPrefab("PKMatchBorad", "schedulewarpContent/goItemPrefab", typeof(PKMatchBoradItem));
            // The one-on-one board's rank list is a warp list of its small rank rows.
            EngineHost.AddToPrefab("PRIVORAOneOnOneMatchBoard", "warpContent", typeof(DFCUIWarpContent));
            EngineHost.AddToPrefab("PRIVORAOneOnOneMatchBoard", "warpContent/goItemPrefab", typeof(PRIVORAOneOnOneSmallRankItem));
            // A rank row (the one-on-one's, the qualifying, city match and one-on-one lists') holds a medal for each of the first
            // three ranks (Img[rank - 1]); the one-on-one's also two backgrounds (its own club's, the others').
            foreach (string row in new[] { "PRIVORAOneOnOneSmallRankItem", "PRIVORARankQualifInfo", "PRIVORACityMatchRankItem", "PRIVORAOneOnOneRankItem" })
                EngineHost.SizeInPrefab(row, "Img", 3);
            EngineHost.SizeInPrefab("PRIVORAOneOnOneSmallRankItem", "bgGroup_", 2);
            foreach (Type panel in new[] { typeof(PRIVORARankHomePageBoard), typeof(PRIVORAQualiyingRankBorad), typeof(PRIVORAGuildLeagueRankBoard),
                    typeof(PRIVORAGuildRankingsBoard), typeof(PRIVORADoubleRowRankBorad), typeof(PRIVORACityMatchRankBorad), typeof(PRIVORAOneOnOneRankBorad) })
                EngineHost.AddToPrefab("PRIVORARankBoard", panel.Name, panel);
            WarpList("PRIVORARankBoard", "PRIVORAQualiyingRankBorad/", typeof(DFCUIWarpContent), typeof(PRIVORARankQualifInfo));
            // The 2v2 (qualifying rows), city match and one-on-one rank panels are warp lists of their rows too.
            WarpList("PRIVORARankBoard", "PRIVORADoubleRowRankBorad/", typeof(DFCUIWarpContent), typeof(PRIVORARankQualifInfo));
            WarpList("PRIVORARankBoard", "PRIVORACityMatchRankBorad/", typeof(DFCUIWarpContent), typeof(PRIVORACityMatchRankItem));
            WarpList("PRIVORARankBoard", "PRIVORAOneOnOneRankBorad/", typeof(DFCUIWarpContent), typeof(PRIVORAOneOnOneRankItem));
            // So is the tower's rank list, of tower rank rows.
            WarpList("PRIVORATowerRankBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORATowerRankCell));
            // The club's own rank row shows its goals in a row of their own.
            EngineHost.AddToPrefab("RankSelfInfoType", "goals");
            EngineHost.AddToPrefab("RankSelfInfoType", "goals/winGoalText_");
            EngineHost.AddToPrefab("RankSelfInfoType", "goals/loseGoalText_");
            // The guild's member, log and rent panels and the card bag of its rent are warp lists of their rows; the PRIVORA guild board's tabs each
            // hold their selection mark (BtnSelects_ by index) in a layout element.
            WarpList("GuildLogBoard", "", typeof(UIWarpContent), typeof(GuildLogItem));
            WarpList("GuildRentBoard", "", typeof(UIWarpContent), typeof(GuildRentAskItem));
            WarpList("GuildRentReplaceBoard", "", typeof(UIWarpContent), typeof(GuildRentReplaceItem));
            // A rent row's ask button is a part of its lent card's panel, which the settings row hides.
            EngineHost.AddToPrefab("GuildRentBoard", "list/goItemPrefab/RentCardInfo_");
            EngineHost.AddToPrefab("GuildRentBoard", "list/goItemPrefab/RentCardInfo_/askBtn_", typeof(Image), typeof(Button));
            EngineHost.LinkInPrefab("GuildRentBoard", "list/goItemPrefab", "RentCardInfo_", "list/goItemPrefab/RentCardInfo_");
            EngineHost.LinkInPrefab("GuildRentBoard", "list/goItemPrefab", "askBtn_", "list/goItemPrefab/RentCardInfo_/askBtn_");
            WarpList("GuildCardBagBoard", "", typeof(UIWarpContent), typeof(GuildCardBagItem));
            // The level-up awards tab of the activity boards is a warp list of its steps.
            WarpList("LevelUpAwardBoard", "", typeof(UIWarpContent), typeof(LevelUpAwardItem));
            WarpList("PRIVORALevelUpAwardBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORALevelUpAwardItem));
            WarpList("PRIVORAGuildDescInfoBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORAGuildMemberViewItem));
            WarpList("PRIVORAGuildOtherInfoBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORAGuildMemberViewItem));
            WarpList("PRIVORAGuildLogBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORAGuildLogItem));
            WarpList("PRIVORAGuildRentBoard", "", typeof(DFCUIWarpContent), typeof(PRIVORAGuildLendItem));
            // The guild's collection has one tab (all items), which holds the tab's selection mark.
            const string bag = "Prefabs/UI/DynamicReading/GuildBagBoard";
            EngineHost.RegisterPrefab(bag, typeof(RectTransform), typeof(GuildBagBoard));
            EngineHost.AddToPrefab(bag, "tabAll", typeof(Image), typeof(Button), typeof(GuildBagTabAll));
            EngineHost.AddToPrefab(bag, "tabAll/selected");
            EngineHost.LinkInPrefab(bag, "", "btnSelects_", "tabAll/selected");
            string[] tabs = { "InfoButton_", "LogButton_", "ApprovalButton_", "ShopButton_", "RentButton", "TaskButton_", "LeagueButton_", "BuffButton_" };
            for (int i = 0; i < tabs.Length; i++)
            {
                EngineHost.AddToPrefab("PRIVORAGuildInfoBoard", tabs[i], typeof(LayoutElement));
                EngineHost.AddToPrefab("PRIVORAGuildInfoBoard", tabs[i] + "/BtnSelects_ (" + i + ")");
            }
            // Its league tab's panel starts hidden: the tab shows it (OnChangeButton hides only the tab shown before).
            EngineHost.SetInPrefab("Prefabs/UI/Guild/PRIVORAGuildInfoBoard", "guildLeagueBoard_", "active", false);
            // Its task tab's art holds an item slot for each task that the stand-in sends (the task table's one).
            EngineHost.AddToPrefab("PRIVORAGuildInfoBoard", "guildTaskBoard_/guildTaskItems (0)", typeof(PRIVORAGuildTaskItem));
            EngineHost.LinkInPrefab("Prefabs/UI/Guild/PRIVORAGuildInfoBoard", "guildTaskBoard_", "guildTaskItems", "guildTaskBoard_/guildTaskItems (0)");
            // A qualifying challenger's row holds the medals of ranks 1 to 3 (fimg, indexed by the rank).
            const string challenger = "Prefabs/UI/DynamicReading/QualifyingChallengeCell";
            EngineHost.RegisterPrefab(challenger, typeof(RectTransform), typeof(QualifyingChallengeCell));
            for (int i = 0; i < 3; i++) EngineHost.AddToPrefab(challenger, "medal" + i, typeof(Image));
            EngineHost.LinkInPrefab(challenger, "", "fimg", "medal0", "medal1", "medal2");
            // The all-match board's two-a-side buttons show their lock by their image's colour.
            foreach (string button in new[] { "doubleAutoBtn", "doubleRanksBtn" })
                EngineHost.AddToPrefab("PRIVORAAllMatchBoard", button, typeof(Image));
            // A draw offer's board is the one that lists it, set as it loads; the bags show a selection mark per tab
            // (btnSelects_ by the tab's number) and an item's lock by its state (lockSprite_ by isLock 0 or 1).
            EngineHost.EmptyInPrefab("DrawBoardItem", "drawBoard_");
            // So are a card group's board and its team banner, which the board hands it (DrawBoard.cs:339): a blank board there
            // asked the stand-in for the draw lists again.
            foreach (string field in new[] { "drawBoad_", "drawCardFlagShow_" }) EngineHost.EmptyInPrefab("CardGroupItem", field);
            EngineHost.SizeInPrefab("BagBoard", "btnSelects_", 7);
            // The KOF bags' tabs, each lighting the mark of its number: the item bag's armours (0), scrolls (1), consume
            // items (2), soul stones (4) and fetter cards (5), the last two with their batch release; the fragment bag's
            // all (0), scrolls (1), armours (3) and free armours (6).
            Tabs("ItemBagBoard", typeof(ItemBagTabArmor), typeof(ItemBagTabScroll), typeof(ItemBagTabConsumeItem), typeof(ItemBagTabSoulStone),
                typeof(ItemBagTabFetterLevelUpDebris));
            Tabs("DebrisBagBoard", typeof(DebrisBagTabAll), typeof(DebrisBagTabScroll), typeof(DebrisBagTabArmor), typeof(DebrisBagTabFreeArmor));
            // The league schedule refreshes the mask of its list and marks the chosen weekday (by DayOfWeek).
            EngineHost.AddToPrefab("leagueRaceTableBoard", "Viewport", typeof(MyMask));
            EngineHost.SizeInPrefab("leagueRaceTableBoard", "weekdaysBtnSelect_", 7);
            EngineHost.SizeInPrefab("PRIVORADebrisBagBoard", "btnSelects_", 6);
            // The PRIVORA bag's tabs (each reports the number of the selection mark it lights), and the quality toggles
            // of its upgrade board (amateur, the one shown first).
            EngineHost.AddToPrefab("PRIVORADebrisBagBoard", "tabs");
            foreach (Type tab in new[] { typeof(PRIVORADebrisBagTabAll), typeof(PRIVORADebrisBagTabScroll), typeof(PRIVORADebrisBagTabArmor), typeof(PRIVORAItemBagTabSoulStone) })
                EngineHost.AddToPrefab("PRIVORADebrisBagBoard", "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
            EngineHost.AddToPrefab("PRIVORAUpGrageBoard", "selectToggleTabs_", typeof(Toggle));
            EngineHost.AddToPrefab("PRIVORAUpGrageBoard", "selectToggleTabs_/amateur", typeof(PRIVORAQualityTabUpGrage));
            EngineHost.SetInPrefab("Prefabs/UI/Bag/PRIVORAUpGrageBoard", "selectToggleTabs_/amateur", "dFCFIFAAbilityEnum", DFCFIFAAbilityEnum.Amateur);
            EngineHost.SizeInPrefab("ItemBagItemDetail", "lockSprite_", 2);
            EngineHost.EmptyInPrefab("BagItemDetail", "selectItem");   // the KOF details' selected cell: no KOF code sets it
            EngineHost.SizeInPrefab("PRIVORAItemBagItemDetail", "lockSprite_", 2);
            EngineHost.SizeInPrefab("PRIVORAItemBagOutCome", "outComes_", 3);   // an item's outcome panel: its three drop stages
            // The dressing rooms load their 3D players into their baller3D_, which turns them.
            EngineHost.AddToPrefab("DressingRoomBoard", "baller3D_", typeof(CCRotate3D));
            // The guide's draw step stays shown over the draw board that opens it (nothing hides it behind the board).
            EngineHost.RegisterPrefab("GuideStep6_201", typeof(GuideStep6_201), typeof(DonotHideMe));
            // The signing board dresses its 3D player through the renderer of the player's kit.
            foreach (string kit in new[] { "dressMaterial_", "iphoneXDressMaterial_" }) EngineHost.AddToPrefab("SignNewBallerBoard", kit, typeof(SkinnedMeshRenderer));
            EngineHost.AddToPrefab("PRIVORADressingRoomBoard", "baller3D_", typeof(PRIVORARotate3D));
            foreach (string board in new[] { "DressingRoomBoard", "PRIVORADressingRoomBoard" })
                foreach (string model in new[] { "real3DBallerObj_", "real3DGoalKeeperObj_" }) EngineHost.EmptyInPrefab(board, model);
            // The PRIVORA room dresses a model of the club's props, not of its lineup (no code fills lineupCards_, which the
            // card button steps through): it holds that button hidden.
            EngineHost.SetInPrefab("Prefabs/UI/DressRoom/PRIVORADressingRoomBoard", "changeCardButton_", "active", false);
            // The PRIVORA mail board's new-thread button is in its feedback panel (board_[1]), where its code shows it; the
            // board opens on its inbox, the panel hidden. The feedback thread makes its rows by prefab name (the support's
            // and the club's lines), each a feedback row whose message fits itself.
            EngineHost.AddToPrefab("PRIVORASysMailBoard", "board_ (1)/btnNewOpinion_");
            EngineHost.SetInPrefab("Prefabs/UI/Mail/PRIVORASysMailBoard", "board_ (1)", "active", false);
            foreach (string row in new[] { "PRIVORAOpinionItemGm", "PRIVORAOpinionItemSelf" })
            {
                EngineHost.RegisterPrefab(row, typeof(PRIVORAOpinionItem));
                EngineHost.AddToPrefab(row, "message_", typeof(Text), typeof(ContentSizeFitter));
            }
            // Each mode's mail confirm stands over the mail board and hides nothing behind it: the mail read or deleted there
            // reloads the board's list.
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/SysMailItemConfirm", "", "hideBackward", false);
            EngineHost.SetInPrefab("Prefabs/UI/Mail/PRIVORASysMailItemConfirm", "", "hideBackward", false);
            // A turntable lights one of its ten prizes (awards_), each shown in its own place, and lists the winners in a
            // warp list.
            EngineHost.SizeInPrefab("PRIVORATurntableBoard", "awards_", 10);
            EngineHost.SizeInPrefab("TurntableBoard", "awards_", 10);
            EngineHost.AddToPrefab("TurntableChatBoard", "list", typeof(UIWarpContent));
            EngineHost.AddToPrefab("TurntableChatBoard", "list/goItemPrefab", typeof(TurntableChatBoardCell));
            for (int i = 0; i < 10; i++) EngineHost.AddToPrefab("PRIVORATurntableBoard", "AwardPanle_/prize" + i);
            EngineHost.AddToPrefab("PRIVORATurntableChatBoard", "list", typeof(DFCUIWarpContent));   // its winners' lines
            EngineHost.AddToPrefab("PRIVORATurntableChatBoard", "list/goItemPrefab", typeof(PRIVORATurntableChatBoardCell));
            // A level of each mode's honour room scrolls its cups (its conter_) in a scroll rect that its code finds below it.
            foreach (var honours in new[] { Tuple.Create("Prefabs/UI/DynamicReading/HonorRoomItem", typeof(HonorRoomItem), typeof(NewScroll)),
                    Tuple.Create("Prefabs/UI/HonorRoom/PRIVORAHonorRoomItem", typeof(PRIVORAHonorRoomItem), typeof(PRIVORANewScroll)) })
            {
                EngineHost.RegisterPrefab(honours.Item1, honours.Item2);
                EngineHost.AddToPrefab(honours.Item1, "scroll", typeof(ScrollRect), honours.Item3);
                EngineHost.AddToPrefab(honours.Item1, "scroll/conter_");
                EngineHost.LinkInPrefab(honours.Item1, "scroll", "m_Content", "scroll/conter_");
            }
            // Beside it, the layer that the PRIVORA server's error boards open on (it registers itself as the stay canvas does).
            EngineHost.AddToPrefab("Prefabs/UI/UICanvasStay", "UIPomeloErrorBoard", typeof(UIPomeloErrorBoard));
            ShopAndActivityBoards();
            PrivoraCloseControls();
            AccountBoardTexts();
            KofCloseControls();
        }

        // The shop, recharge and activity boards' parts that their code finds in their prefabs, and their arrays that
        // the code indexes by a variable only, at their prefabs' lengths: a tab per shop kind or activity (each tab's
        // highlight in the tab's row of the list's layout), and the activity panels, built on a tab's first choice.
        static void ShopAndActivityBoards()
        {
            EngineHost.SizeInPrefab("ShopBtnPanel", "selectButton_", Enum.GetValues(typeof(ShopBoardType)).Length);
            EngineHost.SizeInPrefab("ShopBtnPanel", "select_", Enum.GetValues(typeof(ShopBoardType)).Length);
            Tabs("PRIVORAShopBoard", "selectButton_", "btnSelects_", Enum.GetValues(typeof(PRIVORAShopBoardType)).Length);
            InPanel("ShopItem", "discount_");   // a good's discount badge, hidden with the badge
            foreach (string item in new[] { "TaskDailyItem", "PRIVORATaskDailyItem", "TaskDailyAwardItem", "PRIVORATaskDailyAwardItem" })
                foreach (string reward in new[] { "rewardGroupText2_", "rewardGroupText3_", "rewardGroupText4_" })
                    InPanel(item, reward);   // a daily task's second to fourth awards, each in its slot
            foreach (string day in new[] { "SignItem", "PRIVORASignItem" })   // a sign-in day is a button, with its VIP badge
            {
                EngineHost.RegisterPrefab(day, typeof(Button));
                InPanel(day, "vipLevel_");
            }
            EngineHost.SizeInPrefab("PRIVORASignBoard", "contentTrans_", 5);   // the month's sign-in rows, seven days each
            foreach (string board in new[] { "MoneyExchangeBoard", "PRIVORAMoneyExchangeBoard" })
                EngineHost.AddToPrefab(board, "resultScrollbar", typeof(Scrollbar));   // the exchanges' list scrolls
            for (int i = 0; i < 6; i++)   // the recharge boards', the diamond gift's and the golden coins board's packs, each loaded with a Recharge row
            {
                EngineHost.AddToPrefab("RechargeDiamondBoard", "boardRecharge_/pack" + i, typeof(RechargeDiamondBtnItem));
                EngineHost.AddToPrefab("PRIVORARechargeDiamondBoard", "boardRecharge_/pack" + i, typeof(PRIVORARechargeDiamondBtnItem));
                EngineHost.AddToPrefab("GiveDiamondBoard", "boardRecharge_/pack" + i, typeof(GiveDiamondBtnItem));
                EngineHost.AddToPrefab("RechargeGoldenAwardsBoard", "boardRecharge_/pack" + i, typeof(RechargeGoldenAwardsBtnItem));
                EngineHost.AddToPrefab("PRIVORAGiveDiamondBoard", "boardRecharge_/pack" + i, typeof(PRIVORAGiveDiamondBtnItem));
            }
            EngineHost.SizeInPrefab("PRIVORAActivityCountDown", "names_", 7);   // a name per day of the seven days' awards
            Tabs("PRIVORARechargeDiamondBoard", "vipRow", "BtnSelects_", 10);   // the VIP privileges' levels 1 to 10
            for (int i = 0; i < 10; i++)   // each level's row a button that shows its privileges (the board's OnVipClick)
            {
                EngineHost.AddToPrefab("PRIVORARechargeDiamondBoard", "vipRow (" + i + ")", typeof(Button));
                EngineHost.CallInPrefab("Prefabs/UI/RechargeDiamond/PRIVORARechargeDiamondBoard", "vipRow (" + i + ")", "onClick", "", "OnVipClick", i + 1);
            }
            foreach (string board in new[] { "RechargeDiamondBoard", "PRIVORARechargeDiamondBoard" })
                EngineHost.AddToPrefab(board, "buyBtn_", typeof(Image));   // the VIP package's buy button shows its state in its image
            foreach (string board in new[] { "FirstRechargeBoard", "PRIVORAFirstRechargeBoard" })
                foreach (string art in new[] { "bg_", "meno_", "player_" })   // the first pay's art for each of its offers (ThreeRecharge resId 1)
                    EngineHost.AddToPrefab(board, art + "/offer1", typeof(Image));
            foreach (string step in new[] { "GrowUpAwardItem", "PRIVORAGrowUpAwardItem" })
                EngineHost.AddToPrefab(step, "btn_", typeof(Image));   // a growth fund step's button shows its state in its image
            EngineHost.SizeInPrefab("PRIVORAGrowUpAwardItem", "Images", 3);   // a picture per growth fund step (the stand-in's three)
            for (int i = 0; i < 4; i++)   // the PRIVORA first pay's awards
                EngineHost.AddToPrefab("PRIVORAFirstRechargeBoard", "content_/award" + i, typeof(PRIVORAFirstRechargeItem));
            // The seven days' boards: a day's item each, the day's awards in its slots.
            foreach (Type[] t in new[] { new[] { typeof(SevenDaysBoard), typeof(SevenDaysItem), typeof(SevenDaysItemGroupItem) },
                    new[] { typeof(PRIVORASevenDaysBoard), typeof(PRIVORASevenDaysItem), typeof(PRIVORASevenDaysItemGroupItem) } })
            {
                for (int day = 0; day < 7; day++) EngineHost.AddToPrefab(t[0].Name, "contentTrans_/day" + day, t[1]);
                for (int i = 0; i < 4; i++) EngineHost.AddToPrefab(t[1].Name, "itemGroupItem_/award" + i, t[2]);
            }
            EngineHost.SizeInPrefab("SevenDaysItem", "daySprite_", 8);
            // The task board's tabs: main, daily, limited-time awards (the one it opens on is the main tab).
            EngineHost.AddToPrefab("TaskBoard", "tabButtons_ (0)", typeof(TaskMainTab));
            EngineHost.AddToPrefab("TaskBoard", "tabButtons_ (1)", typeof(TaskDailyTab));
            EngineHost.AddToPrefab("TaskBoard", "tabButtons_ (2)", typeof(TaskDailyAwardTab));
            EngineHost.AddToPrefab("TaskBoard", "lastSelectedBtn_", typeof(TaskMainTab));
            // The PRIVORA task board's tabs, its tabButtons_ in that order; the seven days' tab is the button it hides
            // outside that event (dailtyAwardBtn_).
            const string privoraTasks = "Prefabs/UI/Task/PRIVORATaskBoard";
            string[] taskTabs = { "tabs/PRIVORATaskMainTab", "tabs/PRIVORATaskDailyTab", "tabs/PRIVORATaskDailyAwardTab" };
            EngineHost.AddToPrefab("PRIVORATaskBoard", "tabs");
            foreach (Type tab in new[] { typeof(PRIVORATaskMainTab), typeof(PRIVORATaskDailyTab), typeof(PRIVORATaskDailyAwardTab) })
                EngineHost.AddToPrefab("PRIVORATaskBoard", "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
            EngineHost.EmptyInPrefab("PRIVORATaskBoard", "tabButtons_");
            EngineHost.LinkInPrefab(privoraTasks, "", "tabButtons_", taskTabs);
            EngineHost.LinkInPrefab(privoraTasks, "", "dailtyAwardBtn_", taskTabs[2]);
            EngineHost.SizeInPrefab("AnswerDailyItem", "bgs_", Enum.GetValues(typeof(AnswerType)).Length);   // a background per quiz kind
            EngineHost.SizeInPrefab("PRIVORAAnswerDailyItem", "bgs_", Enum.GetValues(typeof(PRIVORAAnswerType)).Length);
            InPanel("PRIVORALanternRiddlesBoard", "item_");   // the riddles' award, hidden with its panel
            EngineHost.SizeInPrefab("AllActivityBoard", "board_", 32, false);
            Tabs("PRIVORAAllActivityBoard", "selectButton_", "selectSpriteBtn_", 30);
            EngineHost.SizeInPrefab("PRIVORAAllActivityBoard", "board_", 30, false);
            // The QQ hall board's title for each of its kinds (titles_[kind - 1]) and text and ad for each of its tabs' types
            // (types_, adsSprite_[type - 1]); its tabs are its own parts, each a button of the type its name says (novice,
            // upgrade, every day, in the types' order) and holding the board.
            const string qqGame = "Prefabs/UI/QQGame/DFCQQGameRewardBoard";
            EngineHost.SizeInPrefab("DFCQQGameRewardBoard", "titles_", Enum.GetValues(typeof(DFCQQGameRewardType)).Length);
            foreach (string field in new[] { "types_", "adsSprite_" })
                EngineHost.SizeInPrefab("DFCQQGameRewardBoard", field, Enum.GetValues(typeof(DFCQQGameSelectType)).Length);
            string[] qqTabs = { "noviceButton_", "upgradeButton_", "everyDayButton_" };
            EngineHost.EmptyInPrefab("DFCQQGameSelectItem", "button_");
            for (int i = 0; i < qqTabs.Length; i++)
            {
                EngineHost.AddToPrefab("DFCQQGameRewardBoard", qqTabs[i], typeof(Button), typeof(DFCQQGameSelectItem));
                EngineHost.SetInPrefab(qqGame, qqTabs[i], "smallType_", (DFCQQGameSelectType)(i + 1));
                EngineHost.LinkInPrefab(qqGame, qqTabs[i], "qqGameRewardBoard_", "");
                EngineHost.LinkInPrefab(qqGame, qqTabs[i], "button_", qqTabs[i]);
            }
        }

        // The PRIVORA boards that the main menu opens (by its buttons, its counters and on entry) and that their jobs open,
        // whose code holds no control that closes them: each holds the close control of its art, a button with the close
        // controller (under the board itself, opened on the canvas, so the controller closes the board and the menu or
        // the board under it is shown again; it also runs the guide steps begun by a close, as 1015 -> 1100 on the
        // activity board). The card catalogue and the tower board are built by their paths' shapes.
        static void PrivoraCloseControls()
        {
            foreach (string board in new[] { "PRIVORAAllActivityBoard", "PRIVORACupMatchAllInfoBorad", "PRIVORACupMatchSignUpBorad",
                    "PRIVORAFriendBoard", "PRIVORACountDownAllBorad", "PRIVORASysMailBoard", "DFCQQGameRewardBoard", "PRIVORARankBoard", "PRIVORARuleBoard",
                    "PRIVORAPracticeStragegyInfo", "PRIVORAOneOnOneRewardTip", "PRIVORAItemBagOutCome", "PRIVORACoachDetailBoard",
                    "PRIVORAShopBoard", "PRIVORATaskBoard", "PRIVORARechargeAdsBoard", "PRIVORARechargeDiamondBoard",
                    "PRIVORAMoneyExchangeBoard", "PRIVORAEnergyExchangeBoard", "PRIVORAGuildBaseInfoBoard", "PRIVORASocietyWarBoard",
                    "PRIVORAGengYinShiGirlTip", "PRIVORACupMatchGroupInfoBorad", "PRIVORACityMatchGroupInfoBorad", "PRIVORASocietyWarRewardBoard",
                    "PRIVORAItemBagItemConfirm", "PRIVORADebrisBagComposite", "PRIVORATowerBuffBoard", "PRIVORATowerRankBoard",
                    "PRIVORAGuildNewRecommendBoard", "PRIVORAGuildbillboadinfoBoard", "PRIVORAGiveDiamondBoard", "PRIVORASysSendMailItem",
                    "Prefabs/UI/CardAll/PRIVORACardAllBoard", "Prefabs/UI/Hotspot/Tower/PRIVORAClimbTowerBoard" })
                EngineHost.AddToPrefab(board, "closeButton", typeof(Button), typeof(PRIVORABoardCloseController));
            // A turntable's close button only brings the activity board back (PRIVORATurntableBoard.CloseClick), and the
            // activity notice's close button has no listener: the controller is on each.
            EngineHost.AddToPrefab("PRIVORATurntableBoard", "closeButton_", typeof(PRIVORABoardCloseController));
            EngineHost.AddToPrefab("PRIVORAActivityNoticeBoard", "_closeBtn", typeof(PRIVORABoardCloseController));
            // The practice board's close button calls its close, which keeps the lineup's changes first.
            EngineHost.AddToPrefab("Prefabs/UI/Practice/PRIVORAPracticeBoard", "closeButton", typeof(Button));
            EngineHost.CallInPrefab("Prefabs/UI/Practice/PRIVORAPracticeBoard", "closeButton", "onClick", "", "closeClick");
        }

        // The account boards' texts, which their prefabs hold in a string list (desc_) and their code shows by index:
        // each refused input's message, the titles and the tips, in the login box's words; an index the code never
        // reads stays empty. The register and phone binding boards hold the same first seven (phone, password, code).
        static void AccountBoardTexts()
        {
            string[] inputs = { "手机号为空！", "手机号输入有误！", "密码为空！", "密码至少6位！", "两次密码不一致！", "确认密码为空！", "验证码为空！" };
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/AccountRegisterBoard", "", "desc_", inputs.Concat(new[] { "", "", "验证码有误！",
                "注册账号", "重置密码", "用户名为空！", "请选择用户协议和隐私政策！", "用户名为6-12位字母和数字！" }).ToArray());
            // The KOF binding boards: the club card's (titles for an account, a change of phone, a phone) and the menu's.
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/AccountPhoneBindingBoard", "", "desc_", inputs.Concat(new[] { "", "发送验证码成功！",
                "验证码有误！", "账号绑定", "更换手机", "用户名为空！", "手机绑定", "用户名最多12位！", "绑定成功！", "更换成功！", "新手机号与原手机号相同！" }).ToArray());
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/PhoneBindingBoard", "", "desc_", inputs.Concat(new[] { "验证码已发送！",
                "发送验证码成功！", "验证码有误！", "手机绑定", "手机解绑" }).ToArray());
            // The real name: the ID's check digit, its length, done; the KOF board also shows a bound or pending state.
            EngineHost.SetInPrefab("Prefabs/UI/Set/PRIVORAIdentityBindingBoard", "", "desc_",
                new[] { "身份证号输入有误！", "身份证号为18位！", "实名认证成功！", "", "", "姓名输入有误！" });
            EngineHost.SetInPrefab("Prefabs/UI/DynamicReading/IdentityBindingBoard", "", "desc_",
                new[] { "身份证号输入有误！", "身份证号为18位！", "实名认证成功！", "已完成实名认证", "实名认证审核中！", "身份证号或姓名输入有误！" });
            // Opening a number of packs (or using coach offers): the count's label and the tip, at most 50 at a time.
            EngineHost.SetInPrefab("Prefabs/UI/Bag/PRIVORAPackageOpenNumConfirm", "", "desc_", new[] { "选择打开数量", "每次最多打开50个", "选择使用数量", "每次最多使用50个" });
        }

        // The KOF match screen (scene 5): the parts that the walk-out ceremony hides and shows by name (UIInfos_), the
        // auto-play, exit and camera-switch buttons, and the camera views that the switch cycles through.
        static void KofMatchUi()
        {
            // The camera views, each with its controller: view 0 the far one (the drills' Switch(0), the full-time view),
            // view 1 the near one (MatchDiskData's first flagOfSwitchCameras, the guide's Switch(1)). The switch's current
            // view is one of them, set at run time, not a view of its own.
            EngineHost.EmptyInPrefab("SwitchCameras", "current");
            EngineHost.AddToScene(5, "_CoreGameManager/switchCameras/cam1", typeof(Camera), typeof(NearGodCameraController));
            // The score board's texts in the order its Start takes them: the clubs' names, their scores (0 at the kick-off),
            // the clock and the countdown.
            EngineHost.AddToScene(5, "Canvas/ScoreBoard", typeof(ScoreBoard));
            foreach (string text in new[] { "nameA", "nameB", "scoreA", "scoreB", "timeElapsed", "timeCountdown" })
                EngineHost.AddToScene(5, "Canvas/ScoreBoard/" + text, typeof(Text));
            EngineHost.SetInScene(5, "Canvas/ScoreBoard/scoreA", "text", "0");
            EngineHost.SetInScene(5, "Canvas/ScoreBoard/scoreB", "text", "0");
            // The radar in its frame, which turns with the camera view; its dots are prefabs, each with its highlight.
            EngineHost.AddToScene(5, "Canvas/Radar");
            EngineHost.AddToScene(5, "Canvas/Radar/RadarPanel", typeof(RadarPanel));
            EngineHost.RegisterPrefab("Prefabs/UI/RadarBall");
            foreach (string dot in new[] { "Prefabs/UI/RadarGreen", "Prefabs/UI/RadarRed" })
            {
                EngineHost.RegisterPrefab(dot, typeof(RadarBaller));
                EngineHost.AddToPrefab(dot, "blurObj", typeof(CCFadeBehaviour));
            }
            // The star goals of a career match, whose skip button (shown once they are met) is the ceremony's
            // ConditionSkipButton; the 3D layer; the exit button (ExitGame: the warning board, then the quit).
            EngineHost.EmptyInPrefab("TeamStatisticData", "conditionSkipButton_");
            EngineHost.AddToScene(5, "Canvas/TeamStatisticData", typeof(TeamStatisticData));
            EngineHost.AddToScene(5, "Canvas/ConditionSkipButton", typeof(Button), typeof(ConditionSkipButton));
            EngineHost.LinkInScene(5, "Canvas/TeamStatisticData", "conditionSkipButton_", "Canvas/ConditionSkipButton");
            EngineHost.AddToScene(5, "Canvas/Other3D");
            EngineHost.AddToScene(5, "Canvas/ExitGame", typeof(Button), typeof(ReturnCommunity));
            EngineHost.LinkInScene(5, "CameraListUseForCeremony", "UIInfos_", "Canvas/JoystickButtons", "Canvas/ScoreBoard", "Canvas/Other3D",
                "Canvas/Radar/RadarPanel", "Canvas/TeamStatisticData", "Canvas/ExitGame", "Canvas/ConditionSkipButton");
            // The auto-play button (its three images show the play mode), which hides the match controls in auto play;
            // the camera switch beside the radar.
            EngineHost.AddToScene(5, "Canvas/AutoPlay", typeof(Button), typeof(AutoPlay));
            EngineHost.LinkInScene(5, "Canvas/AutoPlay", "hideObjs_", "Canvas/JoystickButtons", "UI Root/GamePoint", "Canvas/Radar/RadarPanel");
            EngineHost.AddToScene(5, "Canvas/ChangCameraTapped", typeof(Button), typeof(ChangCameraTapped));
        }

        // The KOF boards' close controls, which their prefabs held and no line of the code adds: a button carrying the
        // close controller, which closes the board it sits on (CCBoardCloseController.Start: its parent, or the board
        // above that parent where the parent is itself a board). The boards that the menu and the menu's jobs open under
        // the canvas, where the board's code holds no control that closes it: the shops and the shops' buy boards by their
        // base type, the others each (by their whole path where the start gives them one; the bags, which hold their own
        // tabs, by their own type).
        static void KofCloseControls()
        {
            foreach (string board in new[] { "ItemBagBoard", "DebrisBagBoard", "ItemBagOutCome", "ShopBoard", "ShopConfirmBoard", "AllActivityBoard", "ArenaMatchBBoard", "CardAllBoard",
                    "ClubInfoBoard", "CountDownAllBorad", "CupMatchAllInfoBorad", "CupMatchBorad", "DebrisBagComposite", "EliteCarrerSmallMatchBoard",
                    "EnchantBoard", "EnergyExchangeBoard", "FriendBoard", "FriendChallengeInfoBoard", "GuildBaseInfoBoard", "GuildCardBagBoard",
                    "LadderTournamentBoard", "LadderTournamentRankBoard", "LeagueRule", "MoneyExchangeBoard", "PataMatchBoard", "QualifyingBoard", "RankWordRuleBoard",
                    "RechargeDiamondBoard", "RuleBoard", "ScoutExchangeBoard", "SevenDaysBoard", "SysMailBoard", "TacticianSignUpBoard", "TaskBoard",
                    "TopspeedMatchRule", "YoungCupMatchBoard", "LeaguematchLogBoard", "LeagueRewardBoard", "ArenaMatchLogBoard", "PataLayInfoBoard",
                    "RechargeGoldenAwardsBoard", "IdentityBindingBoard", "BatchReleaseBoard", "Prefabs/UI/DynamicReading/CardBagBoard",
                    "RankLineupBoard", "GengYinShiGirlTip", "LineupCardTip", "QualifyingTipsBoard", "CupMatchTimeTitle", "ItemBagItemConfirm",
                    "Prefabs/UI/DynamicReading/YoungCupSmallMatchBoard", "Prefabs/UI/DynamicReading/GuildBagBoard", "GiveDiamondBoard", "SysSendMailItem", "GuildNewRecommendBoard",
                    "Prefabs/UI/DynamicReading/CareerSmallMatchBoard", "Prefabs/UI/DynamicReading/TopspeedSmallMatchBoard" })
                EngineHost.AddToPrefab(board, "closeButton", typeof(Button), typeof(CCBoardCloseController));
            // Where the board holds a close or back button whose listener does not close it (it plays music, saves, or
            // is none), the controller is on that button.
            foreach (string[] close in new[] { new[] { "DrawBoard", "closeBtn_" }, new[] { "HonorBoard", "closeBtn_" }, new[] { "PKMatchBorad", "CloseBtn" },
                    new[] { "TacticianMainBoard", "closeButton_" }, new[] { "GoldenAwardsMatchBoard", "backButton" }, new[] { "QualitySet", "closeButton" },
                    new[] { "CupMatchGroupInfoBorad", "CloseBtn" }, new[] { "CupMatchRankInfo", "CloseBtn" }, new[] { "CupMatchGuildBorad", "CloseBtn" },
                    new[] { "CupMatchGuildGroupInfoBorad", "CloseBtn" }, new[] { "CupMatchGuildRankInfo", "CloseBtn" }, new[] { "CupMatchGuildInfoBoard", "CloseButton_" },
                    new[] { "RankBoard", "backButton_" }, new[] { "leagueRaceTableBoard", "backButton_" }, new[] { "ShareBoard", "backButton_" },
                    new[] { "Prefabs/UI/DynamicReading/BallerInfoBoard", "backButton_" } })
                EngineHost.AddToPrefab(close[0], close[1], typeof(Button), typeof(CCBoardCloseController));
            // The star-up board opens inside the card's info board: its close sits in its background, so that the controller
            // closes the star-up board and not the info board under it.
            EngineHost.AddToPrefab("StarUpgradeBoard", "bg");
            EngineHost.AddToPrefab("StarUpgradeBoard", "bg/closeButton", typeof(Button), typeof(CCBoardCloseController));
            // A reward preview's close-only button (onlyCloseBtn_, which its code shows or hides) closes it.
            EngineHost.AddToPrefab("ShowPackageConfirm", "onlyCloseBtn_", typeof(Button), typeof(CCBoardCloseController));
            // A KOF lineup card's board is the lineup board showing it, which the code hands it (LineupBoard.cs:796): the
            // card's prefab holds none (a blank there was a whole lineup board of its own in each card, running and throwing).
            EngineHost.EmptyInPrefab("CardItem", "lineupBoard");
        }

        // The PRIVORA match screen (scene 9): the parts that the walk-out ceremony hides and shows by name (its UIInfos_:
        // joystick, score board, Other3D, radar, team statistics, the exit button, the condition skip button), the
        // auto-play and camera switch buttons, and the camera views that the camera switch indexes.
        static void PrivoraMatchUi()
        {
            // The views are the switch's children in order, each with its controller: the wide view (0, which a match's
            // end saves) and the near one (1, the first saved value). The switch's current camera is its Start's to set (a blank
            // child in its place would count as a view).
            EngineHost.AddToScene(9, "_PRIVORACoreGameManager/switchCameras/cam1", typeof(Camera), typeof(PRIVORANearGodCameraController));
            EngineHost.EmptyInPrefab("PRIVORASwitchCameras", "current");
            // The score board (both clubs, the score from 0, the clock), the exit button (which opens the match's
            // settings board, whose exit opens the warning board), the statistics panel with the skip button it
            // shows beside it (a lead of three goals), the radar with the camera switch beside it, and auto play.
            EngineHost.AddToScene(9, "UI Root/PRIVORAScoreBoard", typeof(PRIVORAScoreBoard));
            foreach (string score in new[] { "scoreA_", "scoreB_" }) EngineHost.SetInScene(9, "UI Root/PRIVORAScoreBoard/" + score, "text", "0");
            EngineHost.AddToScene(9, "UI Root/Other3D");
            EngineHost.AddToScene(9, "UI Root/ExitGame", typeof(Button), typeof(PRIVORAReturnCommunity));
            EngineHost.AddToScene(9, "UI Root/PRIVORATeamStatisticData", typeof(PRIVORATeamStatisticData));
            EngineHost.AddToScene(9, "UI Root/PRIVORAConditionSkipButton", typeof(Button), typeof(PRIVORAConditionSkipButton));
            EngineHost.EmptyInPrefab("PRIVORATeamStatisticData", "conditionSkipButton_");
            EngineHost.LinkInScene(9, "UI Root/PRIVORATeamStatisticData", "conditionSkipButton_", "UI Root/PRIVORAConditionSkipButton");
            EngineHost.AddToScene(9, "UI Root/PRIVORARadarPanel", typeof(PRIVORARadarPanel));
            EngineHost.AddToScene(9, "UI Root/PRIVORAChangCameraTapped", typeof(Button), typeof(PRIVORAChangCameraTapped));
            EngineHost.AddToScene(9, "UI Root/PRIVORAAutoPlay", typeof(Button), typeof(PRIVORAAutoPlay));
            // What auto play hides (the joystick; the points counter and the radar stay, PRIVORAAutoPlay.cs:58-63).
            EngineHost.LinkInScene(9, "UI Root/PRIVORAAutoPlay", "hideObjs_", "UI Root/PRIVORAJoystickButtons", "UI Root/PRIVORAGamePoint", "UI Root/PRIVORARadarPanel");
            EngineHost.LinkInScene(9, "PRIVORACameraListUseForCeremony", "UIInfos_", "UI Root/PRIVORAJoystickButtons", "UI Root/PRIVORAScoreBoard",
                "UI Root/Other3D", "UI Root/PRIVORARadarPanel", "UI Root/PRIVORATeamStatisticData", "UI Root/ExitGame", "UI Root/PRIVORAConditionSkipButton");
            // The radar's dots (a player's, its highlight the fading child) and its ball.
            foreach (string dot in new[] { "PRIVORARadarGreen", "PRIVORARadarRed" })
            {
                EngineHost.RegisterPrefab("Prefabs/UI/CoreGame/" + dot, typeof(RectTransform), typeof(PRIVORARadarBaller));
                EngineHost.AddToPrefab("Prefabs/UI/CoreGame/" + dot, "blur", typeof(CCFadeBehaviour));
            }
            EngineHost.RegisterPrefab("Prefabs/UI/CoreGame/PRIVORARadarBall", typeof(RectTransform));
        }

        // A prefab's widget of one of its fields in a panel of its own, which the code shows or hides.
        static void InPanel(string prefab, string field)
        {
            EngineHost.AddToPrefab(prefab, field + "Panel");
            EngineHost.AddToPrefab(prefab, field + "Panel/" + field);
        }

        // A board's tabs (buttons, when the code holds them), each holding its highlight (marks) in its row of the tab
        // list's layout.
        static void Tabs(string board, string buttons, string marks, int count)
        {
            if (!buttons.EndsWith("Row")) EngineHost.SizeInPrefab(board, buttons, count);
            EngineHost.SizeInPrefab(board, marks, count);
            for (int i = 0; i < count; i++)
            {
                EngineHost.AddToPrefab(board, buttons + " (" + i + ")", typeof(LayoutElement));
                EngineHost.AddToPrefab(board, buttons + " (" + i + ")/" + marks + " (" + i + ")");
            }
        }

        // A board's tabs that it finds among its children (CCTabs.Awake), each a button of its tab class, named after it.
        static void Tabs(string board, params Type[] tabs)
        {
            EngineHost.AddToPrefab(board, "tabs");
            foreach (Type tab in tabs) EngineHost.AddToPrefab(board, "tabs/" + tab.Name, typeof(Image), typeof(Button), tab);
        }

        // A switch of a KOF settings' page: a group of toggles, one on at a time, in the order that the page's reFresh
        // indexes them, each with the part that keeps its setting and the choice (its field's value) that it makes (the
        // UI page's: shown, then not).
        static void KofSwitch(string page, int index, Type part, string field, params object[] choices)
        {
            const string path = "Prefabs/UI/DynamicReading/QualitySet";
            string group = page + "/controllers (" + index + ")";
            EngineHost.AddToPrefab("QualitySet", group, typeof(ToggleGroup));
            foreach (object choice in choices)
            {
                string toggle = group + "/" + (choice is bool on ? (on ? "on" : "off") : choice.ToString());
                EngineHost.AddToPrefab("QualitySet", toggle, typeof(Toggle), part);
                EngineHost.LinkInPrefab(path, toggle, "m_Group", group);
                EngineHost.SetInPrefab(path, toggle, field, choice);
            }
        }

        static void Tactics(string path, Type board, Type group)
        {
            EngineHost.RegisterPrefab(path, board);
            foreach (var row in new[] { Tuple.Create("toggles1_", "attack", 5), Tuple.Create("toggles2_", "defence", 3) })
            {
                EngineHost.AddToPrefab(path, row.Item2, group);
                for (int i = 0; i < row.Item3; i++) EngineHost.AddToPrefab(path, row.Item2 + "/" + i, typeof(Toggle));
                EngineHost.LinkInPrefab(path, "", row.Item1, row.Item2);
            }
            string[] pass = { "passBall0", "passBall1", "passBall2" };
            foreach (string b in pass)
            {
                EngineHost.AddToPrefab(path, b, typeof(Button));
                EngineHost.AddToPrefab(path, b + "/Text", typeof(Text));
            }
            EngineHost.LinkInPrefab(path, "", "passBallBtns_", pass);
            EngineHost.LinkInPrefab(path, "", "passBallTxts", pass.Select(b => b + "/Text").ToArray());
            string[] plain = Enumerable.Range(0, 8).Select(i => "labels/plain" + i).ToArray(), chosen = Enumerable.Range(0, 8).Select(i => "labels/chosen" + i).ToArray();
            EngineHost.AddToPrefab(path, "labels");
            foreach (string l in plain.Concat(chosen)) EngineHost.AddToPrefab(path, l);
            EngineHost.LinkInPrefab(path, "", "txtObject_", plain);
            EngineHost.LinkInPrefab(path, "", "Object_", chosen);
            EngineHost.SetInPrefab(path, "", "attackDescTxt_", Enumerable.Repeat("", 5).ToArray());
            EngineHost.SetInPrefab(path, "", "defensekDescTxt_", Enumerable.Repeat("", 3).ToArray());
        }

        // The humanoid bones of a model's art (both modes), named as Animator.GetBoneTransform finds them.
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
            if (!objects.Any(o => o.Item1 == "Canvas")) EngineHost.AddToScene(index, "Canvas", typeof(Canvas), typeof(CMUICanvas));
            foreach (Tuple<string, Type[]> o in objects) EngineHost.AddToScene(index, o.Item1, o.Item2);
        }

        static Tuple<string, Type[]> O(string name, params Type[] components) { return Tuple.Create(name, components); }

        // A prefab (by its type's name) holding, at this path in it, a warp list of rows of this type.
        static void WarpList(string prefab, string at, Type list, Type row)
        {
            EngineHost.AddToPrefab(prefab, at + "list", list);
            EngineHost.AddToPrefab(prefab, at + "list/goItemPrefab", row);
        }

        // A panel in a menu entry holding the widget of one of its fields.
        static Tuple<string, Type[]>[] Panel(string entry, string field)
        {
            return new[] { O("Canvas/Menu/" + entry + "/" + field + "Panel"), O("Canvas/Menu/" + entry + "/" + field + "Panel/" + field) };
        }

        // Menu buttons, each with the Button it takes on its own object.
        static IEnumerable<Tuple<string, Type[]>> Buttons(params Type[] entries)
        {
            return entries.Select(t => O("Canvas/Menu/" + t.Name, typeof(Button), t));
        }
    }
}
