/*
 * Drives the battle feature end to end through the Game harness. Each test reaches a stage through
 * StageTests.ToStage, closes the mission popup, sets out the battle, then runs frames or seconds
 * and presses UI handlers by name. It checks labels, save data and the fields of BattleManager.
 * Until and TapInTime poll one frame at a time with a bound, so a stalled battle fails an
 * assertion instead of hanging. Changes to save data go through ToBattle's before callback so that
 * they are in place when the battle is set up. The last test checks the stat formulas and
 * battle-level bounds directly, without a battle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.StageTests;

namespace Tests {

    public class BattleTests {
        /// <summary>In the stage, the mission popup closed, the battle set out and its start speech shown.</summary>
        static Game ToBattle(Common.STAGES stage, System.Action before = null) {
            Game game = StageTests.ToStage(stage);
            game.Run("frames 2", "press StagePanels.OnMissionCancel");
            before?.Invoke();
            game.Run("press StagePanels.OnBattleReady", "frames 1");
            return game;
        }

        /// <summary>
        /// Looked up by name on every use; Find skips inactive and destroyed objects, so this
        /// throws when the manager is not active.
        /// </summary>
        static BattleManager Battle { get { return GameObject.Find("BattleManager").GetComponent<BattleManager>(); } }

        static string Message(Game game) { return game.Find<Text>("battleMessage").text; }

        /// <summary>
        /// Reads a TextMesh label of the battle, such as a level and name like "1.Popo" or a health
        /// number.
        /// </summary>
        static string Mesh(string name) { return Host.Player.Named(name).GetComponent<TextMesh>().text; }

        /// <summary>Runs frames until the message shows, at most the seconds given.</summary>
        static void Until(Game game, string message, float seconds) {
            // The bound counts 30 frames a second, so 1.1 seconds allows at most 33 frames; the
            // loop stops once the message matches, and the assert then fails with both texts if
            // time ran out.
            for (int i = 0; i < seconds * 30 && Message(game) != message; i++) {
                game.Run("frames 1");
            }
            Assert.Equal(message, Message(game));
        }

        /// <summary>Waits until circle n has shrunk into the hit window, then taps it.</summary>
        static void TapInTime(Game game, int n) {
            Transform circle = Host.Player.Named("battleButton" + n).transform;
            // Polls at most 90 frames for the circle's scale to lie strictly between 0.9 and 1.1;
            // if it never does, the tap is still sent and the caller's combo assertion fails.
            for (int i = 0; i < 90 && !(circle.localScale.x > 0.9f && circle.localScale.x < 1.1f); i++) {
                game.Run("frames 1");
            }
            game.Run("press StagePanels.OnBattleCircleButton " + n, "frames 1");
        }

        /// <summary>Three strong friends (a battle's reward, picked as the code picks one) in the party.</summary>
        static void StrongParty() {
            // A new game holds two friends (the loss test counts 2), so the friends picked here
            // land at indexes 2, 3 and 4 and MountPet gets that same index; with five friends, the
            // win test finds the new one at index 5.
            for (int i = 0; i < 3; i++) {
                CommonData.PickPet(40);
                CommonData.MountPet(2 + i);
            }
        }

        [Fact]
        public void TheEmptyPartyIsFilledAndTheEnemyComesAtTheStagesBattleLevel() {
            // With a stored level of 2 the enemy fights at level 3: its name starts with "3.", its
            // power is the level-3 power, and its health aim is the level-3 health times 1.5,
            // truncated to an int.
            using (Game game = ToBattle(Common.STAGES.STAGES_MELLOWEEN, () => CommonData.saveData.stageBattle[0] = 2)) {
                // No friend was mounted, so the battle mounts the first two and says so, and the
                // third ally base stays hidden.
                Assert.Contains("[msg] Your party was empty, so friends were chosen for you.", game.Lines);
                Assert.True(CommonData.CheckPetUse(0) && CommonData.CheckPetUse(1));
                BattleManager battle = Battle;
                Assert.Equal("1.Popo", Mesh("BattleNameAlly000"));
                Assert.Equal("1.Popo", Mesh("BattleNameAlly001"));
                Assert.False(Active("BattleBaseAlly002"));
                BattleManager.BattleAnimalInfo enemy = battle.battleEnemy[0];
                // The enemy is one of this stage's animals and stands on the enemy base.
                Assert.Equal(Common.STAGES.STAGES_MELLOWEEN, Common.MISSION_ANIMAL_INFO[enemy.petKind].GetStage());
                Assert.Equal("3." + CommonData.languageManager.GetTextValue(Common.MISSION_ANIMAL_INFO[enemy.petKind].GetName()), Mesh("BattleNameEnemy000"));
                Assert.Equal((int)(Common.GetAnimalHealth(enemy.petKind, 3) * 1.5f), enemy.petHealthAim);
                Assert.Equal(Common.GetAnimalPower(enemy.petKind, 3), enemy.petPower);
                Assert.Equal(Host.Player.Named("BattleBaseEnemy000").transform.position, enemy.petObject.transform.position);
                Assert.True(enemy.petObject.GetComponent<PetBattleAction>().enabled);
                Assert.Equal(Host.Player.Named("BattleBaseAlly001").transform.position, battle.battleAnimal[1].petObject.transform.position);
                Assert.True(Active("battleSpeechPanel") && Active("battleSpeechAcceptButton"));
                // The start speech is one of three texts; FindKey turns it back into its key.
                Assert.StartsWith("Battle.StartSpeech0", FindKey(game.Find<Text>("battleSpeechText").text));

                game.Run("press StagePanels.OnBattleSpeechOk");
                Assert.True(Active("battlePanel"));
                Assert.Equal(1, enemy.petObject.GetComponent<Animator>().GetInteger("animation"));
                // The countdown runs from "3" to "0" and then shows "Ready"; 0.7 seconds later the
                // first circle is shown still large, with a scale above 1.8, before it shrinks
                // toward the hit window.
                Until(game, "3", 1.1f);
                Until(game, "0", 3.1f);
                Until(game, "Ready", 1.1f);
                game.Run("seconds 0.7");
                Assert.True(Active("battleButton0"));
                Assert.True(game.Find<Transform>("battleButton0").localScale.x > 1.8f);
                game.NoErrors();
            }
        }

        [Fact]
        public void HitsInTheWindowComboAMissEndsThePhaseThenBothSidesAttackAndHeal() {
            using (Game game = ToBattle(Common.STAGES.STAGES_MELLOWEEN)) {
                BattleManager battle = Battle;
                game.Run("press StagePanels.OnBattleSpeechOk");
                Until(game, "Ready", 5.2f);
                int greens = 0;
                // Each tap in the window raises the combo by one and hides that circle; greens
                // counts how many tapped circles wore the green attribute sprite.
                for (int n = 0; n < 3; n++) {
                    TapInTime(game, n);
                    Assert.Equal("Combo " + (n + 1), Message(game));
                    Assert.False(Active("battleButton" + n));
                    greens += game.Find<Image>("battleButtonImage" + n).overrideSprite.name == "Image/Attribute/attribute_green" ? 1 : 0;
                }
                Assert.True(game.Find<Transform>("battleCircleImage" + battle.GetRhythmAllyOrder(2)).localScale.x > 1.4f);
                // No fourth tap comes, so the phase ends with "Total 3", and only the green hits
                // go into ally 0's combo aim.
                Until(game, "Total 3", 2f);
                Assert.True(game.Find<Image>("battlePanel").color.a > 0.4f);
                Assert.Equal(greens, battle.battleAnimal[0].comboAim);
                game.Run("seconds 0.8");
                // The attribute label shows the green count, or null when there were none.
                Assert.Equal(greens > 0 ? greens.ToString() : null, Mesh("BattleAttributeTextAlly001"));

                // The enemy hits one friend, then each friend hits the enemy with its combo bonus.
                BattleManager.BattleAnimalInfo enemy = battle.battleEnemy[0];
                // Both friends start at 60 health, so the first one found below 60 is the one the
                // enemy hit; polling stops there or after 150 frames, and the hit must equal the
                // enemy's power aim.
                int target = -1;
                for (int i = 0; i < 150 && target < 0; i++) {
                    game.Run("frames 1");
                    target = battle.battleAnimal[0].petHealthAim < 60 ? 0 : battle.battleAnimal[1].petHealthAim < 60 ? 1 : -1;
                }
                Assert.Equal(60 - battle.battleEnemy[0].petPowerAim, battle.battleAnimal[target].petHealthAim);
                // A friend's attack grows by 30% for each green hit and is truncated: 0 greens
                // give 10, 2 greens give 16.
                int power = (int)(10 * (1 + 0.3f * greens));
                // Polls until the enemy's health aim first moves away from its starting health,
                // that is, after the first friend's hit.
                for (int i = 0; i < 150 && battle.battleEnemy[0].petHealthAim == enemy.petHealth; i++) {
                    game.Run("frames 1");
                }
                Assert.Equal(enemy.petHealth - power, battle.battleEnemy[0].petHealthAim);
                Assert.Equal(power, battle.battleAnimal[0].petPowerAim);
                game.Run("seconds 0.72");
                Assert.Equal((enemy.petHealth - power).ToString(), Mesh("BattleHealthTextEnemy000"));
                // The health bar's x scale is the fraction of health left, compared to three
                // decimals: 50 left of 60 would give about 0.833.
                Assert.Equal((enemy.petHealth - power) / (float)enemy.petHealth, game.Find<Transform>("BattleHealthValueEnemy000").localScale.x, 3);

                // Both sides heal, then the next turn starts.
                int hurt = battle.battleAnimal[target].petHealthAim;
                // Both friends hit for the same power, then the enemy heals by its heal aim,
                // capped at its full health; the hurt friend heals 2 × (1 + 0.3 × greens),
                // truncated and capped at 60, so 2 greens heal 3.
                int enemyHealth = enemy.petHealth - 2 * power + battle.battleEnemy[0].petHealAim;
                Until(game, "Ready", 8f);
                Assert.Equal(System.Math.Min(enemy.petHealth, enemyHealth), battle.battleEnemy[0].petHealthAim);
                Assert.Equal(System.Math.Min(60, hurt + (int)(2 * (1 + 0.3f * greens))), battle.battleAnimal[target].petHealthAim);
                Assert.Equal(0, battle.battleAnimal[0].comboAim);
                game.NoErrors();
            }
        }

        [Fact]
        public void AWinRaisesTheBattleLevelAndTheEnemyJoinsAsAFriend() {
            using (Game game = ToBattle(Common.STAGES.STAGES_WOODIA, StrongParty)) {
                Assert.Equal("1.Raki", Mesh("BattleNameAlly002"));
                int kind = Battle.battleEnemy[0].petKind;
                // Twenty seconds are enough for the strengthened party to win at this stage's
                // level.
                game.Run("press StagePanels.OnBattleSpeechOk", "seconds 20");
                // The win raises the stored level from 0 to 1 and adds the defeated animal as the
                // sixth friend, at index 5.
                Assert.Equal(1, CommonData.saveData.stageBattle[(int)Common.STAGES.STAGES_WOODIA]);
                Assert.Equal(6, CommonData.GetPetCnt());
                Assert.Equal(kind, CommonData.GetPetKind(5));
                Assert.Contains("[msg] New friend: " + CommonData.languageManager.GetTextValue(Common.MISSION_ANIMAL_INFO[kind].GetName()), game.Lines);
                Assert.Equal(CommonData.languageManager.GetTextValue("Battle.WinSpeech01"), game.Find<Text>("battleSpeechText").text);
                Assert.True(Active("battleSpeechPanel") && Active("battleSpeechWinButton") && !Active("battleSpeechAcceptButton"));
                // The enemy's animation value is the same 4 that the loss test counts for fallen
                // friends.
                Assert.Equal(4, Battle.battleEnemy[0].petObject.GetComponent<Animator>().GetInteger("animation"));
                game.Run("press StagePanels.OnBattleSpeechWin", "frames 1");
                Assert.False(Active("battleSpeechPanel"));
                Assert.False(Active("battleBase"));
                Assert.False(CommonData.popupPanel);
                // Another battle in the same visit.
                game.Run("press StagePanels.OnBattleReady", "press StagePanels.OnBattleSpeechOk", "seconds 8");
                Assert.True(Active("BattleBaseEnemy000") && Active("BattleBaseAlly002"));
                game.NoErrors();
                // After Launch the raised level and the six friends are still there.
                game.Launch();
                game.Run("seconds 9");
                Assert.Equal(1, CommonData.saveData.stageBattle[(int)Common.STAGES.STAGES_WOODIA]);
                Assert.Equal(6, CommonData.GetPetCnt());
            }
        }

        [Fact]
        public void ALossLowersTheBattleLevelAfterTheFriendsFall() {
            // A stored level of 40 makes the enemy strong enough to beat the level-1 party; up to
            // 1800 frames, 60 seconds at 30 a second, are run until the result speech appears.
            using (Game game = ToBattle(Common.STAGES.STAGES_MELLOWEEN, () => CommonData.saveData.stageBattle[0] = 40)) {
                BattleManager battle = Battle;
                game.Run("press StagePanels.OnBattleSpeechOk");
                for (int i = 0; i < 30 * 60 && !Active("battleSpeechPanel"); i++) {
                    game.Run("frames 1");
                }
                // The loss lowers the level by one, from 40 to 39, does not set stageDie and takes
                // no friend away.
                Assert.Equal(39, CommonData.saveData.stageBattle[0]);
                Assert.False(CommonData.stageDie);
                Assert.Equal(2, CommonData.GetPetCnt());
                Assert.Equal(CommonData.languageManager.GetTextValue("Battle.LoseSpeech01"), game.Find<Text>("battleSpeechText").text);
                Assert.True(Active("battleSpeechLoseButton") && !Active("battleSpeechWinButton"));
                int fallen = 0;
                for (int n = 0; n < 2; n++) {
                    Assert.Equal(0, battle.battleAnimal[n].petHealthAim);
                    fallen += battle.battleAnimal[n].petObject.GetComponent<Animator>().GetInteger("animation") == 4 ? 1 : 0;
                }
                // Both friends end at 0 health, but only one of them must still show animation 4
                // when the speech appears.
                Assert.True(fallen >= 1);
                Assert.False(Active("BattleBaseAlly000") || Active("BattleBaseAlly001"));
                game.Run("press StagePanels.OnBattleSpeechLose", "frames 1");
                Assert.False(Active("battleBase"));
                game.NoErrors();
            }
        }

        [Fact]
        public void GivingUpEndsTheBattle() {
            using (Game game = ToBattle(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("press StagePanels.OnBattleSpeechOk", "seconds 6");
                // The give-up and cancel buttons show only after the end button is pressed, and
                // cancel brings the end button back.
                Assert.False(Active("battleEndGiveupButton") || Active("battleEndCancelButton"));
                game.Run("press StagePanels.OnBattleEndButton");
                Assert.True(Active("battleEndGiveupButton") && Active("battleEndCancelButton") && !Active("battleEndButton"));
                game.Run("press StagePanels.OnBattleEndCancelButton");
                Assert.True(Active("battleEndButton") && !Active("battleEndGiveupButton"));
                // Giving up closes the battle at once; the message stays the same through ten more
                // seconds, and the stored level stays at 0.
                game.Run("press StagePanels.OnBattleEndButton", "press StagePanels.OnBattleEndGiveupButton", "frames 1");
                Assert.False(Active("battlePanel"));
                Assert.False(Active("battleBase"));
                Assert.False(CommonData.popupPanel);
                string message = Message(game);
                game.Run("seconds 10");
                Assert.Equal(message, Message(game));
                Assert.Equal(0, CommonData.saveData.stageBattle[0]);
                // A new battle starts over.
                game.Run("press StagePanels.OnBattleReady", "press StagePanels.OnBattleSpeechOk");
                Until(game, "Ready", 5.2f);
                game.NoErrors();
            }
        }

        [Fact]
        public void ATapBeforeTheWindowMissesAndEndsTheRhythm() {
            using (Game game = ToBattle(Common.STAGES.STAGES_MELLOWEEN)) {
                game.Run("press StagePanels.OnBattleSpeechOk");
                Until(game, "Ready", 5.2f);
                TapInTime(game, 0);
                Transform circle = game.Find<Transform>("battleButton1");
                // Waits up to 60 frames for circle 1 to shrink to 1.27, then checks it lies
                // between 1.2 and 1.27, just above the 0.9 to 1.1 window that TapInTime uses.
                for (int i = 0; i < 60 && circle.localScale.x > 1.27f; i++) {
                    game.Run("frames 1");
                }
                Assert.InRange(circle.localScale.x, 1.2f, 1.27f);
                // Tapping there misses: the phase ends at once as "Total 1" with only the earlier
                // hit, the panel's green channel drops below 0.5, and circle 3 is never shown.
                game.Run("press StagePanels.OnBattleCircleButton 1", "frames 1");
                Assert.Equal("Total 1", Message(game));
                Assert.True(game.Find<Image>("battlePanel").color.g < 0.5f);
                game.Run("seconds 1");
                Assert.Equal(0f, game.Find<Transform>("battleButton3").localScale.x);
            }
        }

        [Fact]
        public void StatsGrowByLevelAndTheBattleLevelMovesWithinItsBounds() {
            // The stat tables are checked directly; an unknown animal kind gives power 0, and
            // raising 10 by one combo step gives 13.
            Assert.Equal(18, Common.GetAnimalPower(0, 5));
            Assert.Equal(3, Common.GetAnimalHeal(0, 3));
            Assert.Equal(70, Common.GetAnimalHealth(0, 2));
            Assert.Equal(0, Common.GetAnimalPower(Common.MISSION_ANIMAL_NULL, 5));
            Assert.Equal(13, Common.safeDataIntIncPer(10, 0, 1, Common.BATTLE_COMBO_INC));
            using (Game game = new Game()) {
                game.RunUntilScene("Loading");
                CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
                // Losing at a stored level of 0 still shows level 1, so the level does not fall
                // below it; winning at BATTLE_LEVEL_MAX shows BATTLE_LEVEL_MAX + 1, so it does not
                // rise past the cap, and a stage never fought shows 1.
                CommonData.LoseStageBattle(Common.STAGES.STAGES_WOODIA);
                Assert.Equal(1, CommonData.GetStageBattleLevel(Common.STAGES.STAGES_WOODIA));
                CommonData.saveData.stageBattle[1] = Common.BATTLE_LEVEL_MAX;
                CommonData.WinStageBattle(Common.STAGES.STAGES_WOODIA, 5);
                Assert.Equal(Common.BATTLE_LEVEL_MAX + 1, CommonData.GetStageBattleLevel(Common.STAGES.STAGES_WOODIA));
                Assert.Equal(1, CommonData.GetStageBattleLevel(Common.STAGES.STAGES_MAIN));
                // A win adds the defeated animal as a friend even at the intro stage, taking the
                // two starting friends to three.
                CommonData.WinStageBattle(Common.STAGES.STAGES_INTRO, 5);
                Assert.Equal(3, CommonData.GetPetCnt());
                // Once the collection is full, a win adds nothing, and the message appears after
                // the next frame.
                while (CommonData.GetPetCnt() < Common.COLLECT_PET_MAX) {
                    CommonData.PickPet(6);
                }
                CommonData.WinStageBattle(Common.STAGES.STAGES_WOODIA, 7);
                game.Run("frames 1");
                Assert.Contains("[msg] You have no room for more friends.", game.Lines);
                Assert.Equal(Common.COLLECT_PET_MAX, CommonData.GetPetCnt());
            }
        }

        /// <summary>
        /// Returns the key among Battle.StartSpeech01 to 03 whose text matches, or else the text
        /// itself, so the caller's StartsWith check fails and shows that text.
        /// </summary>
        static string FindKey(string text) {
            for (int i = 1; i <= 3; i++) {
                if (CommonData.languageManager.GetTextValue("Battle.StartSpeech0" + i) == text) {
                    return "Battle.StartSpeech0" + i;
                }
            }
            return text;
        }
    }
}
