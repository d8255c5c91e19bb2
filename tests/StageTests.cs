/*
 * Tests play inside the stage scenes: the HUD, mission animals, portals, continue and menu, the
 * campfire, lightning, the tornado and tiles, the hold trap, the treasure box and pickups, plus
 * the rules for missions and progress in CommonData. ToStage enters a stage the way the game does:
 * through the Loading scene, with the save's progress, current stage and mission set beforehand.
 * The tests then drive the scene with Run commands. The mission panel is expected to be open on
 * arrival, so most tests press OnMissionCancel before anything else. Player positions set by the
 * tests put it on fixed spots that the stage's checks expect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {

    public class StageTests {
        /// <summary>
        /// A first launch whose save has reached the stage, entered as the code enters one; the
        /// mission is drawn again until it asks for at least the fruits given.
        /// </summary>
        internal static Game ToStage(Common.STAGES stage, int fruits = 0) {
            Game game = new Game();
            game.RunUntilScene("Loading");
            // Progress and current stage are set while Loading runs, before the stage scene is
            // reached.
            CommonData.SetStage(stage);
            CommonData.SetStageCurrent(stage);
            // The do-while draws at least once and drops any old mission first. With fruits 3 it
            // keeps drawing until a mission asks for 3 or more; with the default 0 the first draw
            // is kept.
            do {
                CommonData.DropMission();
                CommonData.MakeMission(stage);
            } while (CommonData.GetMissionFruitCnt() < fruits);
            game.RunUntilScene(Common.GetStageKindName(stage));
            return game;
        }

        static Transform Player { get { return GameObject.Find("CharacterPlayer").transform; } }

        /// <summary>
        /// Goes through Host.Player.Named, the lookup the box test uses to reach a hidden Box, so
        /// it can report on panels that are switched off.
        /// </summary>
        internal static bool Active(string name) { return Host.Player.Named(name).activeSelf; }

        [Fact]
        public void TheHudShowsTheStageAndItsFruitsLeftAndAFruitIsCollected() {
            using (Game game = ToStage(Common.STAGES.STAGES_GRAVEYAR)) {
                game.Run("frames 2");
                Assert.Equal("Graveyard", game.Find<Text>("StageNameText").text);
                // Graveyard's HUD lists mushroom, then pumpkin, with five of the first still to
                // find.
                Assert.Equal("FruitsImage/mushroom", game.Find<Image>("fruitImage0").overrideSprite.name);
                Assert.Equal("FruitsImage/pumpkin", game.Find<Image>("fruitImage1").overrideSprite.name);
                Assert.Equal("5", game.Find<Text>("fruitCountText0").text);
                // Fruit0's kind is read before the pickup removes it. The first counter drops to 4
                // only when that fruit is a mushroom, the kind in slot 0.
                Common.FRUITS fruit = game.Find<Fruits>("Fruit0").fruit;
                game.Run("trigger CharacterPlayer Fruit0", "frames 1");
                Assert.Null(GameObject.Find("Fruit0"));
                Assert.Equal(1, CommonData.GetFruitCount(fruit));
                Assert.Equal(fruit == Common.FRUITS.MUSHROOM ? "4" : "5", game.Find<Text>("fruitCountText0").text);
                game.NoErrors();
            }
        }

        [Fact]
        public void TheMissionAnimalAsksForItsFruitAndTheRewardMakesItAFriend() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN, 3)) {
                game.Run("frames 2");
                // Passing 3 to ToStage guarantees a mission that asks for at least three fruits.
                int kind = CommonData.missionAnimalKind;
                Common.FRUITS fruit = CommonData.GetMissionFruitKind();
                int need = CommonData.GetMissionFruitCnt();
                string prefab = Common.MISSION_ANIMAL_INFO[kind].GetPrefebs();
                // The animal's object name is the last segment of its prefab path plus "(Clone)";
                // for example, a path "A/B" gives "B(Clone)".
                GameObject animal = GameObject.Find(prefab.Substring(prefab.LastIndexOf('/') + 1) + "(Clone)");
                Assert.Equal(new Vector3(-20, 0, 0), animal.transform.position);
                Assert.True(Active("missionPanel") && Active("cancelButton"));
                Assert.Equal("0 / " + need, game.Find<Text>("MaterialCountText").text);
                game.Run("press StagePanels.OnMissionCancel", "frames 1");
                Assert.False(Active("missionPanel"));

                // The player picks up as many of the fruit as the animal asks for on the map.
                foreach (Fruits picked in EngineLoop.Objects.Select(o => o.GetComponent<Fruits>()).Where(f => f != null && f.fruit == fruit).Take(need).ToList()) {
                    game.Run("trigger CharacterPlayer " + picked.gameObject.name);
                }
                // Moves the player next to the animal at (-20,0,0), so the animal's trigger
                // reopens the panel, now with the complete button.
                Player.position = new Vector3(-18, 1, 1);
                game.Run("trigger CharacterPlayer MissionAnimalTrigger", "frames 1");
                Assert.True(Active("missionPanel") && Active("completeButton"));
                Assert.Equal(need + " / " + need, game.Find<Text>("MaterialCountText").text);
                Assert.Equal(CommonData.GetFruitImagePath(fruit), game.Find<Image>("MaterialButton").overrideSprite.name);
                Assert.Equal(need + " / " + need, game.Find<Text>("FruitCountTexts0").text);

                game.Run("press StagePanels.OnMissionComplete", "frames 1");
                // The animal joins the player and leaves the map.
                Assert.Null(GameObject.Find(animal.name));
                // Completing uses up all the fruits and adds need points to a save that started at
                // 0. It also adds the animal as pet 2, after the two pets already owned, and sets
                // its collection count to 1.
                Assert.Equal(0, CommonData.GetFruitCount(fruit));
                Assert.Equal(need, CommonData.saveData.point);
                Assert.Equal(3, CommonData.GetPetCnt());
                Assert.Equal(kind, CommonData.GetPetKind(2));
                Assert.Equal(1, CommonData.saveData.animalCollect[kind]);
                Assert.Contains("[msg] New friend: " + CommonData.languageManager.GetTextValue(Common.MISSION_ANIMAL_INFO[kind].GetName()), game.Lines);
                Assert.True(Active("missionCompletePanel"));
                Assert.False(Active("missionPanel"));
                // The focus moves to the next-stage portal. The relaunch and nine seconds of play
                // check that the new friend was saved.
                Assert.Equal(GameObject.Find("TeleportNextTrigger").transform, CommonData.unitPositionTrsf);
                game.Launch();
                game.Run("seconds 9");
                Assert.Equal(3, CommonData.GetPetCnt());
                game.NoErrors();
            }
        }

        [Fact]
        public void ThePortalUnlocksTheNextStageAndLoadsIt() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                // After the mission is cancelled, touching the portal asks whether to go on.
                game.Run("frames 2", "press StagePanels.OnMissionCancel", "trigger CharacterPlayer TeleportNextTrigger");
                Assert.True(Active("GoNextStagePanel"));
                Assert.Equal("Go on to the next stage?", game.Find<Text>("GoNextStageTitle").text);
                // OK advances progress from Melloween to Woodia and draws a Woodia mission at
                // once; the progress survives a relaunch.
                game.Run("press StagePanels.OnNextStageOK");
                Assert.Equal(Common.STAGES.STAGES_WOODIA, CommonData.GetStage());
                Assert.True(CommonData.CheckMissionExists());
                Assert.Equal(Common.STAGES.STAGES_WOODIA, Common.MISSION_ANIMAL_INFO[CommonData.missionAnimalKind].GetStage());
                game.RunUntilScene("Woodia");
                game.Launch();
                game.Run("seconds 9");
                Assert.Equal(Common.STAGES.STAGES_WOODIA, CommonData.GetStage());
                game.NoErrors();
            }
        }

        [Fact]
        public void TheLastStagesPortalLeadsHome() {
            using (Game game = ToStage(Common.STAGES.STAGES_DESERTVALLEY)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel", "trigger CharacterPlayer TeleportNextTrigger");
                // Desertvalley is the last stage, so the portal offers to go home and progress
                // stays at Desertvalley.
                Assert.Equal("This is the last stage. Go back home?", game.Find<Text>("GoNextStageTitle").text);
                game.Run("press StagePanels.OnNextStageOK", "seconds 3");
                Assert.Contains("[scene] requested Main", game.Lines);
                Assert.Equal(Common.STAGES.STAGES_DESERTVALLEY, CommonData.GetStage());
            }
        }

        [Fact]
        public void AtNoEnergyContinueSpendsAHeartAtTheCampfireAndNoGoesHome() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // With the checkpoint at (0,0,30) and energy nearly gone, the continue panel is up
                // within two frames and the game is either paused or dead.
                CommonData.stageRestPlaceVec = new Vector3(0, 0, 30);
                CommonData.energy = 0.01f;
                game.Run("frames 2");
                Assert.True(Active("endUIContinuePanel"));
                Assert.True(CommonData.popupPanel || CommonData.stageDie);
                // Yes spends a heart (5 to 4), restores full energy and respawns the player at
                // (1,1,31), the checkpoint plus one on each axis.
                game.Run("press StagePanels.OnContinueYes", "frames 1");
                Assert.False(Active("endUIContinuePanel"));
                Assert.Equal(new Vector3(1, 1, 31), Player.position);
                Assert.Equal(Common.ENERGY_MAX, CommonData.energy, 0);
                Assert.Equal(4, CommonData.saveData.heart);

                CommonData.energy = 0.01f;
                // No returns to Main between 4.5 and 5.5 seconds later and sets the current stage
                // to MAIN.
                game.Run("frames 2", "press StagePanels.OnContinueNo", "seconds 4.5");
                Assert.DoesNotContain("[scene] Main", game.Lines);
                game.Run("seconds 1");
                Assert.Contains("[scene] Main", game.Lines);
                Assert.Equal(Common.STAGES.STAGES_MAIN, CommonData.GetStageCurrentNum());
            }
        }

        [Fact]
        public void TheMenuQuitSavesAndGoesHome() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                // Escape opens the menu and cancel closes it; a second escape followed by quit
                // reaches Main within 5.5 seconds.
                game.Run("frames 2", "press StagePanels.OnMissionCancel", "key escape");
                Assert.True(Active("endUIMenuPanel"));
                game.Run("press StagePanels.OnMenuCancel", "frames 1");
                Assert.False(Active("endUIMenuPanel"));
                game.Run("key escape", "press StagePanels.OnMenuQuit", "seconds 5.5");
                Assert.Contains("[scene] Main", game.Lines);
            }
        }

        [Fact]
        public void NearTheCampfireEnergyRecoversAndItBecomesTheCheckpoint() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // Away from the campfire, energy falls below 50 within a second. At (1,1,31) it
                // rises above 50, and (0,0,30) becomes the checkpoint, the same one-per-axis
                // offset as the respawn.
                CommonData.energy = 50f;
                game.Run("seconds 1");
                Assert.True(CommonData.energy < 50f);
                Player.position = new Vector3(1, 1, 31);
                game.Run("seconds 1");
                Assert.True(CommonData.energy > 50f);
                Assert.Equal(new Vector3(0, 0, 30), CommonData.stageRestPlaceVec);
            }
        }

        [Fact]
        public void LightningStunsThePlayerForTwoSecondsAndTheSkyFlashes() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // The player walks onto the spot: a tap's push carries it about 3.6 forward.
                Player.position = new Vector3(30, 1, -3.6f);
                game.Run("seconds 0.5", "tap 375 700", "seconds 2");
                // After the tap and two seconds, the player is expected within 0.4 of (30,1,0),
                // the lightning spot.
                Assert.True((Player.position - new Vector3(30, 1, 0)).magnitude < 0.4f);
                Light sky = game.Find<Light>("DirectionalLight");
                int bolts = 0;
                bool flashed = false;
                // Waits up to 100 frames for bolts to appear, noting any frame in which the
                // directional light is on; exactly two bolts are expected.
                for (int i = 0; i < 100 && bolts == 0; i++) {
                    game.Run("frames 1");
                    bolts = Bolts();
                    flashed |= sky.enabled;
                }
                Assert.Equal(2, bolts);
                game.Run("frames 1");
                // Each bolt ends 8 along its length, not back at its spawn point.
                foreach (GameObject go in EngineLoop.Objects.Where(o => o.GetComponent<MyLightning>() != null)) {
                    Assert.Equal(new Vector3(0, 0, 8), go.GetComponent<LineRenderer>().positions.Last());
                }
                // The strike stuns the player: unitState is STATE_NULL and heightPower cannot be
                // used.
                Assert.Equal(Common.STATE_NULL, CommonData.unitState);
                Assert.False(CommonData.IsEnableHeightPower());
                // Over the next 114 frames the state is still NULL at frame 55 and IDLE by frame
                // 65, and every bolt is gone by the end.
                for (int i = 0; i < 114; i++) {
                    if (i == 55 || i == 65) {
                        Assert.Equal(i == 55 ? Common.STATE_NULL : Common.STATE_IDLE, CommonData.unitState);
                    }
                    game.Run("frames 1");
                    flashed |= sky.enabled;
                }
                Assert.Equal(0, Bolts());
                Assert.True(flashed);
                game.NoErrors();
            }
        }

        /// <summary>
        /// Counts the live objects that carry MyLightning.
        /// </summary>
        static int Bolts() {
            int n = 0;
            foreach (GameObject go in EngineLoop.Objects) {
                n += go.GetComponent<MyLightning>() != null ? 1 : 0;
            }
            return n;
        }

        [Fact]
        public void TheTornadoFlingsAnObstacleKnocksDownAndTilesDropAndCarry() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                Rigidbody body = game.Find<Rigidbody>("CharacterPlayer");
                Transform tornado = GameObject.Find("Tornado").transform;
                Vector3 from = tornado.position;
                game.Run("seconds 1");
                // The tornado is expected to move 3 units in one second.
                Assert.Equal(3f, (tornado.position - from).magnitude, 1);
                // Standing 1 unit on the tornado's +x side, the player is flung upward faster than
                // 5 and away along +x.
                Player.position = tornado.position + new Vector3(1, 0, 0);
                game.Run("trigger CharacterPlayer Tornado");
                Assert.True(body.velocity.y > 5f && body.velocity.x > 0f);

                body.velocity = Vector3.zero;
                // The velocity is zeroed so the fling does not carry into the next check. The
                // throwDown obstacle knocks the player into STATE_NULL, and the player is idle
                // again 1.8 seconds later.
                game.Run("collide CharacterPlayer throwDown", "frames 1");
                Assert.Equal(Common.STATE_NULL, CommonData.unitState);
                game.Run("seconds 1.8");
                Assert.Equal(Common.STATE_IDLE, CommonData.unitState);

                Rigidbody tile = game.Find<Rigidbody>("DropingTile");
                Assert.False(tile.useGravity);
                // A dropping tile stays up until it is touched, and then its gravity turns on.
                game.Run("collide CharacterPlayer DropingTile");
                Assert.True(tile.useGravity);

                Transform moving = GameObject.Find("MovingTile").transform;
                Player.position = moving.position + Vector3.up;
                // The moving tile is at (-10,0,10) 0.7 seconds after being touched, and at
                // (-10,0,20) three seconds later.
                game.Run("collide CharacterPlayer MovingTile", "seconds 0.7");
                Assert.Equal(new Vector3(-10, 0, 10), moving.position);
                game.Run("seconds 3");
                Assert.Equal(new Vector3(-10, 0, 20), moving.position);
                // The player rides on top of the tile.
                Assert.True((Player.position - new Vector3(-10, 1, 20)).magnitude < 0.1f);
                game.NoErrors();
            }
        }

        [Fact]
        public void TheHoldTrapHoldsThePlayerUntilTappedFree() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // Standing at (-19,1,-21), the player is snapped onto the trap at (-20,1,-20) and
                // held in STATE_NULL.
                Player.position = new Vector3(-19, 1, -21);
                game.Run("trigger CharacterPlayer HoldTrap", "frames 1");
                Assert.True(Active("holdTrapEvent"));
                Assert.Equal(new Vector3(-20, 1, -20), Player.position);
                Assert.Equal(Common.STATE_NULL, CommonData.unitState);
                // Three taps do not free the player; eight more (eleven in all) do, leaving the
                // player idle at the spot where it was held.
                game.Run("tap 375 700", "tap 375 700", "tap 375 700", "seconds 1");
                Assert.True(Active("holdTrapEvent"));
                for (int i = 0; i < 8; i++) {
                    game.Run("tap 375 700");
                }
                game.Run("seconds 0.5");
                Assert.False(Active("holdTrapEvent"));
                Assert.Equal(Common.STATE_IDLE, CommonData.unitState);
                Assert.Equal(new Vector3(-20, 1, -20), Player.position);
                // A trap that has been used does not hold the player again.
                game.Run("trigger CharacterPlayer HoldTrap", "frames 1");
                Assert.False(Active("holdTrapEvent"));
                game.NoErrors();
            }
        }

        /// <summary>Runs frames until the box's swinging marker is inside (or well outside) the safe window, then taps.</summary>
        static void TapBoxMarker(Game game, bool inside) {
            // Checks for up to 120 frames. Inside means anchorMin.x between 0.43 and 0.52 (0.47
            // qualifies); outside means below 0.2. A value such as 0.3 fits neither, so the loop
            // keeps waiting, and the tap is made even if 120 frames pass without a match.
            RectTransform marker = GameObject.Find("boxBaseTiming").GetComponent<RectTransform>();
            for (int i = 0; i < 120; i++) {
                float x = marker.anchorMin.x;
                if (inside ? x > 0.43f && x < 0.52f : x < 0.2f) {
                    break;
                }
                game.Run("frames 1");
            }
            game.Run("tap 375 700", "frames 1");
        }

        [Fact]
        public void TheTreasureBoxGivesFurnitureOrPotionsInTheWindowAndFailsOutside() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // Half the boxes hide themselves on start; this one is shown.
                Host.Player.Named("Box").SetActive(true);
                // Touching the box starts the event and stops the player; the swinging base
                // appears between 1.9 and 2.1 seconds in.
                game.Run("collide CharacterPlayer Box", "frames 1");
                Assert.True(Active("boxEvent"));
                Assert.Equal(Common.STATE_NULL, CommonData.unitState);
                game.Run("seconds 1.9");
                Assert.False(Active("boxBase"));
                game.Run("seconds 0.2");
                Assert.True(Active("boxBase"));
                int potions = CommonData.saveData.posion;
                TapBoxMarker(game, true);
                Assert.True(Active("boxReward"));
                string desc = game.Find<Text>("boxDesc").text;
                // Either reward may come: three potions, or a second piece of furniture whose
                // localized name is the description and which is kept across a relaunch.
                if (desc == "Potion x 3") {
                    Assert.Equal(potions + 3, CommonData.saveData.posion);
                } else {
                    Assert.Equal(2, CommonData.GetFurnitureCnt());
                    Assert.Equal(desc, CommonData.languageManager.GetTextValue(Common.GetfurnitureKindName(CommonData.GetFurnitureKind(1))));
                    game.Launch();
                    game.Run("seconds 9");
                    Assert.Equal(2, CommonData.GetFurnitureCnt());
                }
                game.NoErrors();
            }
            // A fresh game repeats the box with a tap outside the window. It fails and adds no
            // furniture, the next tap closes the event, and the box cannot be opened again.
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                Host.Player.Named("Box").SetActive(true);
                game.Run("collide CharacterPlayer Box", "seconds 2.1");
                TapBoxMarker(game, false);
                Assert.Equal("Opening failed", game.Find<Text>("boxDesc").text);
                Assert.Equal(1, CommonData.GetFurnitureCnt());
                game.Run("tap 375 700", "frames 1");
                Assert.False(Active("boxEvent"));
                Assert.Equal(Common.STATE_IDLE, CommonData.unitState);
                game.Run("collide CharacterPlayer Box", "frames 1");
                Assert.False(Active("boxEvent"));
            }
        }

        [Fact]
        public void APotionPickupAddsItsPotions() {
            using (Game game = ToStage(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("frames 2", "trigger CharacterPlayer Potions", "frames 1");
                // The pickup adds 10 potions to an empty save and removes itself.
                Assert.Equal(10, CommonData.saveData.posion);
                Assert.Null(GameObject.Find("Potions"));
                game.NoErrors();
            }
        }

        [Fact]
        public void AStageStartedFromTheHouseMenuRunsAsAStage() {
            using (Game game = new Game()) {
                game.RunUntilScene("Loading");
                CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
                // Launches normally from a save at Melloween, waits 13 seconds to reach Main, then
                // goes through the house door.
                game.Launch();
                game.Run("seconds 13");
                Assert.Equal(Common.STAGES.STAGES_MAIN, CommonData.GetStageCurrentNum());
                game.Run("frames 1", "trigger BuildEnter CharacterPlayer");
                game.RunUntilScene("House");
                // Clears the log so later checks cover only what happens from the House onward.
                game.Lines.Clear();
                // The house menu's stage button spends a heart, as the other ways into a stage do.
                // Inside the stage, energy drains by more than 1 within 1.5 seconds, and a tap
                // near the bottom of the screen (y 100) jumps with JUMP_POWER.
                game.Run("frames 1", "press MainContents.OnClickStageButton MelloweenButton");
                Assert.Equal(4, CommonData.saveData.heart);
                game.RunUntilScene("Melloween");
                game.Run("frames 2", "press StagePanels.OnMissionCancel", "seconds 1.5");
                Assert.True(CommonData.energy < Common.ENERGY_MAX - 1f);
                Assert.Equal("Melloween", game.Find<Text>("StageNameText").text);
                game.Run("tap 375 100", "frames 1");
                Assert.Equal(Common.JUMP_POWER, game.Find<Rigidbody>("CharacterPlayer").velocity.y, 3);
                game.NoErrors();
            }
        }

        [Fact]
        public void MissionsComeFromTheStagesAnimalsWithinTheStarsAndClearOnlyWithTheFruit() {
            using (Game game = new Game()) {
                game.RunUntilScene("Loading");
                bool[] seen = new bool[Common.MISSION_ANIMAL_MAX];
                // Draws 300 Woodia missions, the first 150 with 0 points and the rest with 30.
                // With 0 points, only animals whose appear star is 0 are offered, and every
                // mission asks for the animal's own fruit count.
                for (int i = 0; i < 300; i++) {
                    CommonData.saveData.point = i < 150 ? 0 : 30;
                    CommonData.DropMission();
                    CommonData.MakeMission(Common.STAGES.STAGES_WOODIA);
                    Assert.True(CommonData.CheckMissionExists() && CommonData.CheckMissionAllow());
                    seen[CommonData.missionAnimalKind] = true;
                    Assert.True(i >= 150 || Common.MISSION_ANIMAL_INFO[CommonData.missionAnimalKind].GetAppearStar() == 0);
                    Assert.Equal(Common.MISSION_ANIMAL_INFO[CommonData.missionAnimalKind].GetFruitCnt(), CommonData.GetMissionFruitCnt());
                }
                // Woodia's five mission animals, 5 to 9; its others (Momo) never ask.
                for (int kind = 0; kind < Common.MISSION_ANIMAL_MAX; kind++) {
                    Assert.Equal(kind >= 5 && kind <= 9, seen[kind]);
                }
                // MAIN has no mission animals, so no mission exists and clearing fails.
                CommonData.DropMission();
                CommonData.MakeMission(Common.STAGES.STAGES_MAIN);
                Assert.False(CommonData.CheckMissionExists());
                Assert.False(CommonData.ClearMission());

                CommonData.MakeMission(Common.STAGES.STAGES_MELLOWEEN);
                Common.FRUITS fruit = CommonData.GetMissionFruitKind();
                // Example with a mission of 3: 2 fruits are not enough to allow or clear it. 2
                // more make 4, and clearing takes 3, leaving 1 and adding 3 points. The mission is
                // then gone, and a second clear fails.
                CommonData.IncFruitCount(fruit, CommonData.GetMissionFruitCnt() - 1);
                Assert.False(CommonData.AllowMission());
                Assert.False(CommonData.ClearMission());
                CommonData.IncFruitCount(fruit, 2);
                int points = CommonData.saveData.point;
                Assert.True(CommonData.ClearMission());
                Assert.Equal(1, CommonData.GetFruitCount(fruit));
                Assert.Equal(points + CommonData.GetMissionFruitCnt(), CommonData.saveData.point);
                Assert.False(CommonData.CheckMissionExists());
                Assert.False(CommonData.ClearMission());
            }
        }

        [Fact]
        public void StageProgressOnlyMovesForwardAndContinuingNeedsAHeart() {
            using (Game game = ToStage(Common.STAGES.STAGES_WIZROCK)) {
                // With progress at Wizrock, Bambaba is open and Graveyard is not. Calling SetStage
                // with an earlier stage or with MAIN leaves progress at Wizrock.
                Assert.True(CommonData.IsStageOpen(Common.STAGES.STAGES_BAMBABA));
                Assert.False(CommonData.IsStageOpen(Common.STAGES.STAGES_GRAVEYAR));
                CommonData.SetStage(Common.STAGES.STAGES_WOODIA);
                CommonData.SetStage(Common.STAGES.STAGES_MAIN);
                Assert.Equal(Common.STAGES.STAGES_WIZROCK, CommonData.GetStage());

                game.Run("frames 2", "press StagePanels.OnMissionCancel");
                // With no hearts, Continue is refused with a message, the panel stays open and the
                // player stays dead.
                CommonData.saveData.heart = 0;
                CommonData.energy = 0.01f;
                game.Run("frames 2", "press StagePanels.OnContinueYes", "frames 1");
                Assert.Contains("[msg] Not enough hearts.", game.Lines);
                Assert.True(Active("endUIContinuePanel"));
                Assert.True(CommonData.stageDie);
            }
        }
    }
}
