/*
 * Tests the Main hub: the stage guide, the stage map, the store, pets, the guide and settings,
 * messages and heart recharge. Every test but the last builds its Game through ToMain, which puts
 * a save past the intro and launches it again into Main. The tests then drive the game with Run
 * commands and check CommonData, the fields of MainPanels and the saved MaterialInfo that
 * game.Saved() returns. Expected message lines are built from the language manager through Msg, so
 * the assertions hold whatever text the keys map to. Many tests check both the live save and
 * game.Saved(), so an update that reaches only one of them fails.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {

    public class MainTests {
        /// <summary>A save past the intro (plus what saved sets up), launched again into Main; the guide closed unless asked.</summary>
        static Game ToMain(Action saved = null, bool guide = false) {
            Game game = new Game();
            game.Run("frames 1");
            CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
            // This runs after the stage is set and before Launch, so the launch that follows
            // starts with these changes already in the save.
            saved?.Invoke();
            game.Launch();
            game.RunUntilScene("Main");
            game.Run("frames 1");
            if (!guide) {
                game.Run("press MainPanels.OnStageGuideLate");
            }
            return game;
        }

        /// <summary>
        /// Builds the log line expected for a message key, so a test does not depend on the text of
        /// the current language.
        /// </summary>
        static string Msg(string key) { return "[msg] " + CommonData.languageManager.GetTextValue(key); }


        /// <summary>The game asked for the scene: through Loading, or straight.</summary>
        static void Asked(Game game, string scene) {
            Assert.Contains(game.Lines, l => l == "[scene] requested " + scene || l == "[scene] " + scene);
        }

        /// <summary>
        /// MainPanels is looked up on each use, so this keeps working after the test loads Main
        /// again.
        /// </summary>
        static MainPanels Panels { get { return GameObject.Find("MainPanels").GetComponent<MainPanels>(); } }

        [Fact]
        public void StageGuideGreetsOncePerRunAndEnterStartsMelloween() {
            using (Game game = ToMain(guide: true)) {
                Assert.True(Panels.stageGuidePanel.activeSelf);
                Assert.False(Panels.stageTab.activeSelf);
                // A first arrival in Main shows greeting 0, hides the stage tab and points the
                // focus at TeleportFocus.
                Assert.Equal(CommonData.languageManager.GetTextValue("Msg.GreetingSpeech0"), Panels.stageGuideSpeechText.text);
                Assert.Equal(GameObject.Find("TeleportFocus").transform, CommonData.unitPositionTrsf);
                game.Run("press MainPanels.OnStageGuideOk");
                Assert.False(Panels.stageGuidePanel.activeSelf);
                Assert.True(Panels.stageTab.activeSelf);
                // Back in Main in the same run (as from the house): no guide.
                SceneManager.LoadScene("Main");
                game.Run("frames 2");
                Assert.False(Panels.stageGuidePanel.activeSelf);

                // A new launch counts as a new run, so the guide greets again.
                game.Launch();
                game.RunUntilScene("Main");
                game.Run("frames 1");
                Assert.True(Panels.stageGuidePanel.activeSelf);
                game.Run("press MainPanels.OnStageGuideLate");
                Assert.False(Panels.stageGuidePanel.activeSelf);
                // Entering from the guide spends one heart (5 to 4), makes Melloween the current
                // stage with a mission, and saves. The scene request shows up three frames later.
                game.Run("press MainPanels.OnStageGuideEnter");
                Assert.Equal(4, CommonData.saveData.heart);
                Assert.Equal(Common.STAGES.STAGES_MELLOWEEN, CommonData.GetStageCurrentNum());
                Assert.True(CommonData.CheckMissionExists());
                Assert.Equal(4, game.Saved().heart);
                game.Run("frames 3");
                Asked(game, "Melloween");
            }
        }

        [Fact]
        public void StageMapShowsOpenStagesAndChargesAHeartAndPotions() {
            // The save has reached Graveyard, so stage slot 4 is open and slot 5 is still closed;
            // slot 4 costs 80 potions.
            using (Game game = ToMain(() => CommonData.SetStage(Common.STAGES.STAGES_GRAVEYAR))) {
                game.Run("collide CharacterPlayer TeleportTrigger");
                Assert.True(Panels.stagePanel.activeSelf);
                Assert.Equal(GameObject.Find("TeleportFocus").transform, CommonData.unitPositionTrsf);
                Assert.True(Panels.stageButtonOpen[4].activeSelf);
                Assert.False(Panels.stageButtonClose[4].activeSelf);
                Assert.False(Panels.stageButtonOpen[5].activeSelf);
                Assert.True(Panels.stageButtonClose[5].activeSelf);
                Assert.Equal("80", Panels.stagePotionText[4].text);

                game.Run("press MainPanels.OnStageSelect 4");
                // With no potions the selection is refused. Five UseHeart calls empty the hearts,
                // and with 130 potions the refusal is then for hearts: the potions stay at 130 and
                // the scene stays Main.
                Assert.Contains(Msg("Msg.NotEnoughPotions"), game.Lines);
                for (int i = 0; i < 5; i++) {
                    CommonData.UseHeart();
                }
                CommonData.BuyPotion(130);
                game.Run("press MainPanels.OnStageSelect 4", "frames 2");
                Assert.Contains(Msg("Msg.NotEnoughHeart"), game.Lines);
                Assert.Equal(130, CommonData.saveData.posion);
                Assert.Equal("Main", EngineLoop.SceneName);

                // The asserted 4 hearts and 0 potions fit a refill to five hearts for 50 potions,
                // then one heart and 80 potions for the stage: 130 - 50 - 80 = 0.
                CommonData.BuyHeart();
                game.Run("press MainPanels.OnStageSelect 4");
                Assert.Equal(4, CommonData.saveData.heart);
                Assert.Equal(0, CommonData.saveData.posion);
                Assert.Equal(Common.STAGES.STAGES_GRAVEYAR, CommonData.GetStageCurrentNum());
                Assert.True(CommonData.CheckMissionExists());
                Assert.Equal(0, game.Saved().posion);
                game.Run("frames 3");
                Asked(game, "Graveyard");
            }
        }

        [Fact]
        public void HeartRefillCostsFiftyPotionsAndIsRefusedWhenFullOrShort() {
            using (Game game = ToMain()) {
                game.Run("press MainPanels.OnClickStoreTab", "press MainPanels.OnClickStoreTabHeart");
                Assert.True(Panels.storeBuyHeartPanel.activeSelf);
                Assert.Equal("50", Panels.storeBuyHeartPriceText.text);
                // A full heart count is refused first. With one heart short and no potions, the
                // refusal is for potions and the hearts stay at 4.
                game.Run("press MainPanels.OnClickStoreBuyHeartOK");
                Assert.Contains(Msg("Msg.HeartIsFull"), game.Lines);
                CommonData.UseHeart();
                game.Run("press MainPanels.OnClickStoreBuyHeartOK");
                Assert.Contains(Msg("Msg.NotEnoughPotions"), game.Lines);
                Assert.Equal(4, CommonData.saveData.heart);

                // 60 potions cover the 50-potion refill, which leaves 10 potions and five hearts
                // in the save, and the panel closes.
                CommonData.BuyPotion(60);
                game.Run("press MainPanels.OnClickStoreBuyHeartOK");
                Assert.Contains(Msg("Msg.HeartRefillSuccess"), game.Lines);
                Assert.False(Panels.storeBuyHeartPanel.activeSelf);
                MaterialInfo saved = game.Saved();
                Assert.Equal(5, saved.heart);
                Assert.Equal(10, saved.posion);
                game.NoErrors();
            }
        }

        [Fact]
        public void StoreListsThePacksAndOnlyAPaidPurchaseAddsPotions() {
            using (Game game = ToMain()) {
                game.Run("press MainPanels.OnClickStoreTab", "frames 1");
                StoreScrollView store = Panels.storePanel.GetComponent<StoreScrollView>();
                // The five packs are listed in this order; slot 1 is the 520 pack at $5.20.
                Assert.Equal(new[] { "potion200", "potion520", "potion1100", "potion6000", "potion13000" }, Array.ConvertAll(store.productName, t => t.text));
                Assert.Equal("520", store.productCount[1].text);
                Assert.Equal("$5.20", store.productPrice[1].text);
                Assert.True(store.IAPButtons[4].activeSelf);

                // While payment is not accepted, the purchase is logged and the panel opens, then
                // closes after one frame with no potions added.
                game.Run("press MainPanels.OnClickStoreTabPotion 1");
                Assert.True(Panels.purchaserPanel.activeSelf);
                Assert.Contains("[log] Purchasing product asychronously: com.cyvovio.rainyspell.potion520", game.Lines);
                game.Run("frames 1");
                Assert.Equal("Processing...", Panels.purchaserPanel.GetComponent<PurchaserPanel>().processingText.text);
                Assert.False(Panels.purchaserPanel.activeSelf);
                Assert.Equal(0, CommonData.saveData.posion);

                // Once UnityPurchasing.AcceptsPayment is true, the same press adds the pack's 520
                // potions to both the live and the saved count.
                UnityEngine.Purchasing.UnityPurchasing.AcceptsPayment = true;
                game.Run("press MainPanels.OnClickStoreTabPotion 1", "frames 1");
                Assert.False(Panels.purchaserPanel.activeSelf);
                Assert.Equal(520, CommonData.saveData.posion);
                Assert.Equal(520, game.Saved().posion);
                game.NoErrors();
            }
        }

        [Fact]
        public void PetsWanderShowTheirLevelFollowInThePartyAndComeBackFromTheSea() {
            using (Game game = ToMain()) {
                Pets pets = game.Find<Pets>("Pets");
                // Slot 0 wanders, with its main action on and its battle action off; slot 2 is
                // empty in this save.
                GameObject wanderer = pets.petPrefaps[0];
                GameObject follower = pets.petPrefaps[1];
                Assert.Null(pets.petPrefaps[2]);
                Assert.Equal("Mushroom000(Clone)", wanderer.name);
                Assert.True(wanderer.GetComponent<PetMainAction>().enabled);
                Assert.False(wanderer.GetComponent<PetBattleAction>().enabled);
                Assert.Equal("Lv1", wanderer.GetComponent<PetMainAction>().levelText.GetComponent<TextMesh>().text);

                // Mounting pet 1 puts it in the party to follow the player. The loop waits up to
                // 60 seconds for the wanderer to move more than 0.5 from PET_WANDER_CENTER.
                CommonData.MountPet(1);
                Vector3 center = Common.PET_WANDER_CENTER;
                for (int s = 0; s < 60 && (wanderer.transform.position - center).magnitude < 0.5f; s++) {
                    game.Run("seconds 1");
                }
                Assert.True((wanderer.transform.position - center).magnitude > 0.5f);
                game.Run("seconds 8");
                Vector3 at = wanderer.transform.position;
                // Eight seconds later the wanderer is expected inside the wander box widened by 1
                // on x and z, and the follower 1.5 to 3 from the player on the ground plane.
                Assert.InRange(at.x, Common.PET_WANDER_MIN.x - 1, Common.PET_WANDER_MAX.x + 1);
                Assert.InRange(at.z, Common.PET_WANDER_MIN.z - 1, Common.PET_WANDER_MAX.z + 1);
                Vector3 toPlayer = follower.transform.position - GameObject.Find("CharacterPlayer").transform.position;
                Assert.InRange(new Vector2(toPlayer.x, toPlayer.z).magnitude, 1.5f, 3f);

                // Touching the sea puts the wanderer straight back at the centre.
                game.Run("collide Mushroom000(Clone) Sea");
                Assert.Equal(center, wanderer.transform.position);
                game.NoErrors();
            }
        }

        [Fact]
        public void FriendsPanelShowsAPetJoinsThePartyMergesAndReleases() {
            // Before the launch the save gets one more pet and 100 potions, enough to pay for the
            // merge below.
            using (Game game = ToMain(() => { CommonData.PickPet(5); CommonData.BuyPotion(100); })) {
                game.Run("press MainPanels.OnPet");
                Assert.True(Panels.petPanel.activeSelf);
                Assert.Equal(GameObject.Find("PetFocus").transform, CommonData.unitPositionTrsf);
                Assert.Equal("Select a friend.", Panels.petSelectNameText.text);
                Transform focus = GameObject.Find("PetFocus").transform;
                // A 300-pixel drag moves PetFocus 10 units along x from the wander centre.
                game.Run("drag 375 600 675 600 10");
                Assert.Equal(Common.PET_WANDER_CENTER.x + 10, focus.position.x, 1);
                game.Run("seconds 0.4", "click Mushroom000(Clone)", "frames 1");
                Assert.Equal("Popo", Panels.petSelectNameText.text);
                Assert.Equal(new[] { "1", "10", "2", "60" }, new[] { Panels.petSelectLevelValueText.text, Panels.petSelectPowerValueText.text,
                    Panels.petSelectHealValueText.text, Panels.petSelectHealthValueText.text });
                Assert.True(Panels.petSelectAttributeImageGreen.gameObject.activeSelf);
                Assert.False(Panels.petSelectAttributeImageRed.gameObject.activeSelf);

                // Mount and unmount write petUse[0] to the save at once, and the unmount button
                // shows while the pet is in the party.
                game.Run("press MainPanels.OnPetMount");
                Assert.True(game.Saved().petUse[0]);
                Assert.True(Panels.petUnmountButton.gameObject.activeSelf);
                game.Run("press MainPanels.OnPetUnmount");
                Assert.False(game.Saved().petUse[0]);

                // Opening the merge returns the focus to the centre. A pet of another kind is
                // refused as a partner. Clicking the second Mushroom (index 1) shows a 50% chance
                // for 5 potions.
                game.Run("press MainPanels.OnPetMerge");
                Assert.Equal(Common.PET_WANDER_CENTER, focus.position);
                game.Run("seconds 0.4", "click Snake000(Clone)", "frames 1");
                Assert.Contains(Msg("Msg.SelectSameFriend"), game.Lines);
                game.Run("seconds 0.4", "click Mushroom000(Clone) 1", "frames 1");
                Assert.Equal("50%", Panels.petMergePerValueText.text);
                Assert.Equal("5", Panels.petMergePotionText.text);
                // Seeding Unity's random generator with 1 makes this 50% roll succeed in the test.
                UnityEngine.Random.InitState(1);
                game.Run("press MainPanels.OnPetMergeOk", "frames 1");
                Assert.Contains(Msg("Msg.CombineSuccess"), game.Lines);
                MaterialInfo saved = game.Saved();
                // The success raises pet 0 to level 2, disables slot 1 and removes its prefab, and
                // takes the 5 potions: 100 - 5 = 95.
                Assert.Equal(2, saved.petLevel[0]);
                Assert.False(saved.petEnable[1]);
                Assert.Equal(95, saved.posion);
                Assert.Null(game.Find<Pets>("Pets").petPrefaps[1]);
                Assert.Equal("Lv2", game.Find<Pets>("Pets").petPrefaps[0].GetComponent<PetMainAction>().levelText.GetComponent<TextMesh>().text);

                // Releasing the Snake pays back 3 potions (95 + 3 = 98), leaves one pet and clears
                // the selection.
                game.Run("seconds 0.4", "click Snake000(Clone)", "frames 1", "press MainPanels.OnPetDelete");
                Assert.Equal("+3", Panels.petDeletePriceText.text);
                game.Run("press MainPanels.OnPetDeleteOk", "frames 1");
                Assert.Contains(Msg("Msg.RemoveFriendSuccess"), game.Lines);
                Assert.Equal(98, game.Saved().posion);
                Assert.Equal(1, CommonData.GetPetCnt());
                Assert.Equal("Select a friend.", Panels.petSelectNameText.text);
                game.NoErrors();
            }
        }

        [Fact]
        public void GuideSettingsMapListHouseDoorQuitAndCollection() {
            using (Game game = ToMain()) {
                game.Run("collide CharacterPlayer GuideTrigger");
                Assert.True(Panels.guidePanel.activeSelf);
                // The guide's speech must be one of hints 01 to 06.
                Assert.Contains(Panels.guideSpeechText.text, Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6 }, i => CommonData.languageManager.GetTextValue("Npc.HintSpeech0" + i)));
                Assert.Equal(GameObject.Find("GuideTrigger").transform, CommonData.unitPositionTrsf);
                game.Run("press MainPanels.OnGuideOK");
                Assert.False(Panels.guidePanel.activeSelf);

                game.Run("press MainPanels.OnSettingTab");
                Assert.True(Panels.settingPanel.activeSelf);
                bool rotation = CommonData.GetSettingRotation();
                string shown = Panels.settingPlayerRotationText.text;
                // Toggling rotation flips the setting and changes its label; the relaunch below
                // checks that the flipped value was saved.
                game.Run("press MainPanels.OnSettingPlayerRotation");
                Assert.Equal(!rotation, CommonData.GetSettingRotation());
                Assert.NotEqual(shown, Panels.settingPlayerRotationText.text);

                // MapList001 to MapList006 load these six scenes in order, and the test returns to
                // Main before pressing the next button.
                string[] maps = { "Bambaba", "DesertValley", "Graveyard", "Melloween", "Wizrock", "Woodia" };
                for (int i = 0; i < maps.Length; i++) {
                    game.Run("press MapList00" + (i + 1) + ".OnClick");
                    game.RunUntilScene(maps[i], 1);
                    SceneManager.LoadScene("Main");
                    game.RunUntilScene("Main", 1);
                    game.Run("frames 1");
                }
                // Escape opens the quit panel, and OK asks the engine to quit.
                game.Run("key escape");
                Assert.True(Panels.quitPanel.activeSelf);
                game.Run("press MainPanels.OnQuitOk");
                Assert.True(EngineLoop.QuitRequested);

                game.Launch();
                game.RunUntilScene("Main");
                Assert.Equal(!rotation, CommonData.GetSettingRotation());
                // Each relaunch checks one way out of Main: the Collect button, then the house
                // door trigger.
                game.Run("frames 1", "press MainPanels.OnCollect", "frames 3");
                Asked(game, "Collect");

                game.Launch();
                game.RunUntilScene("Main");
                game.Run("frames 1", "trigger CharacterPlayer BuildEnter", "frames 1");
                Asked(game, "House");
            }
        }

        [Fact]
        public void MessagesShowForFiveSecondsAndLostServerTimeGoesBackToStart() {
            using (Game game = ToMain()) {
                game.Run("press MainPanels.OnClickStoreBuyHeartOK", "frames 1");
                string full = CommonData.languageManager.GetTextValue("Msg.HeartIsFull");
                // The text used is the one at the message's index in CommonData.msgString, so the
                // same slot is watched for the message's whole lifetime.
                UnityEngine.UI.Text shown = game.Find<MessageContents>("MessageContents").msgText[Array.IndexOf(CommonData.msgString, full)];
                Assert.True(shown.gameObject.activeSelf);
                Assert.Equal(full, shown.text);
                // The message is visible at 4.8 seconds and hidden by 5.1, which puts its display
                // time at about five seconds.
                game.Run("seconds 4.8");
                Assert.True(shown.gameObject.activeSelf);
                game.Run("seconds 0.3");
                Assert.False(shown.gameObject.activeSelf);

                // A server time reply with resultCode 500 is expected to log the failure and move
                // to Start; the game then comes back to Main.
                CommonData.timeInfo = JsonUtility.FromJson<TimeInfo>("{\"resultCode\":500,\"nowTimestamp\":0}");
                game.Run("frames 1");
                Assert.Contains("[msg] Failed connect server", game.Lines);
                Assert.Equal("Start", EngineLoop.SceneName);
                game.RunUntilScene("Main");
            }
        }

        [Fact]
        public void HeartsComeBackEvery1200SecondsOfServerTimeUpToFive() {
            using (Game game = ToMain()) {
                CommonData.UseHeart();
                CommonData.UseHeart();
                // Two hearts are spent and the charge stamp is moved 1190 seconds back: that is
                // short of 1200, so 3 hearts remain. Ten more seconds reach 1200 and add one
                // heart, which is saved. Moving 5000 more seconds back would be worth four hearts,
                // but the count stops at five.
                CommonData.saveData.heartChargeTimestamp -= 1190;
                game.Run("frames 1");
                Assert.Equal(3, CommonData.saveData.heart);
                CommonData.saveData.heartChargeTimestamp -= 10;
                game.Run("frames 1");
                Assert.Equal(4, CommonData.saveData.heart);
                Assert.Equal(4, game.Saved().heart);
                CommonData.saveData.heartChargeTimestamp -= 5000;
                game.Run("frames 3");
                Assert.Equal(5, CommonData.saveData.heart);

                // The server's clock, not the device's, counts: a server 1200 s ahead refills at once.
                CommonData.UseHeart();
                game.Run("frames 1");
                Assert.Equal(4, CommonData.saveData.heart);
                CommonData.timeInfoDiffDate += 1200;
                game.Run("frames 1");
                Assert.Equal(5, CommonData.saveData.heart);
                game.NoErrors();
            }
        }

        [Fact]
        public void MergeCostsPotionsAndThePartnerEitherWayReleaseKeepsTheLastAndThePartyHoldsThree() {
            // This test works on CommonData directly, with no launch and no stage scene.
            using (Game game = new Game()) {
                game.Run("frames 1");
                CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
                CommonData.PickPet(1);
                CommonData.PickPet(0);
                // With no potions the merge is refused, and the partner in slot 2 stays enabled.
                Assert.False(CommonData.MergePet(0, 2));
                Assert.True(CommonData.CheckPetEnable(2));

                // With 20 potions and seed 0 the merge fails, but it still takes 5 potions and
                // disables the partner; pet 0 stays at level 1.
                CommonData.BuyPotion(20);
                UnityEngine.Random.InitState(0);
                Assert.False(CommonData.MergePet(0, 2));
                Assert.Contains(CommonData.languageManager.GetTextValue("Msg.CombineFail"), CommonData.msgString);
                Assert.Equal(1, CommonData.GetPetLevel(0));
                Assert.False(CommonData.CheckPetEnable(2));
                Assert.Equal(15, CommonData.saveData.posion);

                // Three more pets make six. Mounting 0, 1 and 2 fills the party, and a fourth
                // mount is refused as full.
                for (int i = 0; i < 3; i++) {
                    CommonData.PickPet(0);
                }
                Assert.True(CommonData.MountPet(0) && CommonData.MountPet(1) && CommonData.MountPet(2));
                Assert.False(CommonData.MountPet(3));
                Assert.Contains(CommonData.languageManager.GetTextValue("Msg.PartyIsFull"), CommonData.msgString);
                // Pet 1 is in the party, so it counts as in use. Unmounting it frees a place for
                // pet 3, which gives petUse true, false, true, true.
                Assert.True(CommonData.CheckPetMergeUse(1));
                Assert.True(CommonData.UnmountPet(1) && CommonData.MountPet(3));
                Assert.Equal(new[] { true, false, true, true }, game.Saved().petUse[..4]);

                // Releasing pets 5 down to 1 pays 3 potions each (15 + 15 = 30). Releasing the
                // last remaining pet is refused.
                for (int i = 5; i >= 1; i--) {
                    Assert.True(CommonData.TrashPet(i));
                }
                Assert.Equal(15 + 5 * 3, CommonData.saveData.posion);
                Assert.False(CommonData.TrashPet(0));
                Assert.Contains(CommonData.languageManager.GetTextValue("Msg.FriendRemoveFail"), CommonData.msgString);
                Assert.Equal(1, game.Saved().GetPetCnt());
            }
        }
    }
}
