/*
 * Exercises the House scene through the Game harness. Enter unlocks the first stage, lets the
 * caller change the shared save data, waits for Main, and fires the BuildEnter trigger so that
 * House loads. Tests then send button presses, taps, drags, pinches and physics contacts by object
 * name, and check the active panels, camera values, furniture grid fields and the save file
 * decrypted from disk. Game.Launch followed by Enter(game) plays a new process on the same data
 * folder, which shows what the save kept. CommonData is static and shared with the game, so a
 * direct write to it changes what the next scene or button sees.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests {

    public class HouseTests {

        /// <summary>Reaches the first stage, makes the given state, plays the splash and loads House as BuildEnter does.</summary>
        static Game Enter(Game game = null, Action before = null) {
            // A passed game keeps its data folder, which is how the tests that relaunch see what
            // was saved.
            game = game ?? new Game();
            game.Run("frames 1");
            CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
            // The before action runs after the stage is unlocked, so it can add picked furniture
            // or a mission on top of that state before Main and House read it.
            before?.Invoke();
            // RunUntilScene waits up to 600 frames, which is 20 seconds at 30 frames each, and
            // then asserts the scene.
            game.RunUntilScene("Main");
            game.Run("frames 1", "trigger BuildEnter CharacterPlayer");
            // House loads only after the BuildEnter trigger fires with CharacterPlayer.
            game.RunUntilScene("House");
            game.Run("frames 1");
            // Clearing the log here means NoErrors and the message checks judge only the test's
            // own steps.
            game.Lines.Clear();
            return game;
        }


        /// <summary>
        /// Spawned pieces carry the "(Clone)" suffix. SingleOrDefault gives null when the piece is
        /// absent and throws when there are two, so a duplicate placement also fails a test.
        /// </summary>
        static GameObject Piece(string kind) { return EngineLoop.Objects.SingleOrDefault(o => o.name == kind + "(Clone)"); }

        [Fact]
        public void TheDoorsSwapOutsideAndInsideAndEveryWayOutLeadsToMain() {
            using (Game game = Enter()) {
                House house = game.Find<House>("House");
                // With the menu closed the outside shows.
                game.Run("press MainContents.OnClickCloseTab", "frames 1");
                Assert.True(house._build.activeSelf);
                Assert.False(house._interior.activeSelf);
                // Only MainCharacter entering BuildEntrance switches to the inside; Ground
                // entering the same trigger leaves the outside showing.
                game.Run("trigger BuildEntrance Ground", "frames 1");
                Assert.True(house._build.activeSelf);
                game.Run("trigger BuildEntrance MainCharacter", "frames 1");
                Assert.False(house._build.activeSelf);
                Assert.True(house._interior.activeSelf);
                game.Run("trigger BuildExit MainCharacter", "frames 1");
                Assert.True(house._build.activeSelf);
                // A collision with the entrance switches to the inside just as the trigger does.
                game.Run("collide MainCharacter BuildEntrance", "frames 1");
                Assert.True(house._interior.activeSelf);
                // Each way out loads Main, whose door BuildEnter leads back in.
                foreach (string way in new[] { "key escape", "trigger BuildQuit MainCharacter", "press InteriorContents.OnClickCloseTab" }) {
                    // After each way out the loop enters House again and closes the menu, so every
                    // way is tried from the same state.
                    game.Run(way);
                    game.RunUntilScene("Main");
                    // Leaving sets the current stage back to main.
                    Assert.Equal(Common.STAGES.STAGES_MAIN, CommonData.GetStageCurrentNum());
                    game.Run("frames 1", "trigger BuildEnter CharacterPlayer");
                    game.RunUntilScene("House");
                    game.Run("frames 1", "press MainContents.OnClickCloseTab", "frames 1");
                }
                game.NoErrors();
            }
        }

        [Fact]
        public void ATapOnTheGroundWalksThereUnlessTheFurnitureListIsOpen() {
            using (Game game = Enter()) {
                Transform character = game.Find<Transform>("MainCharacter");
                Vector3 ground = game.Find<Transform>("Ground").position;
                Vector3 start = character.position;
                game.Run("press MainContents.OnClicFurnitureTab", "seconds 0.5");
                Assert.True(game.Find<InteriorContents>("InteriorContents").furnitureScrollView.activeSelf);
                // While the furniture list is open, a tap on the ground moves the character not at
                // all, even after two seconds.
                game.Run("tap 375 667", "seconds 2");
                Assert.Equal(start, character.position);
                // Closing the list, then 0.3 s after any menu press, taps walk again.
                game.Run("press InteriorContents.OnClicFurnitureTab", "seconds 0.5", "tap 375 667", "seconds 2");
                // Only the horizontal x and z distance to Ground is checked, so the character's
                // height does not matter.
                Assert.True(new Vector2(character.position.x - ground.x, character.position.z - ground.z).magnitude <= 0.3f);
                game.NoErrors();
            }
        }

        [Fact]
        public void OneFingerPansTwoFingersZoomWithinLimitsAndTheListFreezesBoth() {
            using (Game game = Enter()) {
                Transform target = game.Find<Transform>("CameraTarget");
                MainCamera camera = game.Find<MainCamera>("MainCamera");
                // A drag of 300 pixels along x over 30 frames moves the target more than 2 below x
                // 12.5, leaves z at 9.5, and the camera's x follows the target.
                game.Run("drag 375 667 675 667 30");
                Assert.True(target.position.x < 12.5f - 2f);
                Assert.Equal(9.5f, target.position.z, 3);
                Assert.Equal(target.position.x, camera.transform.position.x, 3);
                // A finger held still after the drag does not go on panning.
                float dragged = 12.5f - target.position.x;
                // The trailing 30 holds the finger still for 30 more frames. The total pan must be
                // exactly twice the first, so a first move of 3 ends at x 6.5.
                game.Run("drag 375 667 675 667 30 30");
                Assert.Equal(12.5f - 2 * dragged, target.position.x, 3);
                // Pinching inwards three times pushes the camera out until distance and height
                // stop at their maxima.
                game.Run("pinch 500 100", "pinch 500 100", "pinch 500 100", "frames 10");
                Assert.Equal(MainCamera.MC_DIST_MAX, camera.dist);
                Assert.Equal(MainCamera.MC_HEIGHT_MAX, camera.height);
                // Spreading the fingers three times zooms in until the minimum distance is
                // reached.
                game.Run("pinch 100 500", "pinch 100 500", "pinch 100 500");
                Assert.Equal(MainCamera.MC_DIST_MIN, camera.dist);
                Vector3 at = target.position;
                // With the furniture list open, a drag and a pinch leave both the target and the
                // zoom unchanged.
                game.Run("press MainContents.OnClicFurnitureTab", "drag 375 667 675 967 30", "pinch 500 100");
                Assert.Equal(at, target.position);
                Assert.Equal(MainCamera.MC_DIST_MIN, camera.dist);
                game.NoErrors();
            }
        }

        [Fact]
        public void APickedPieceMovesIsPlacedAndStaysThenIsStoredOrThrownAway() {
            using (Game game = Enter(before: () => CommonData.PickFurniture(14))) {
                HouseFurnitures furnitures = game.Find<HouseFurnitures>("HouseFurnitures");
                // With item 14 picked, slots 0 and 1 show and slot 2 is hidden. Slot 0 places
                // FurnitureDeck004 and slot 1 is named Chair 1.
                Assert.True(furnitures.interiorFurniturePanel[1].activeSelf);
                Assert.False(furnitures.interiorFurniturePanel[2].activeSelf);
                Assert.Equal("Chair 1", furnitures.interiorName[1].text);
                Assert.Null(Piece("FurnitureDeck004"));
                // The deck is selected, nudged right-up and then left-up, and confirmed. It ends
                // at world position (12, 4, 12).
                game.Run("press HouseFurnitures.OnInteriorFurniture 0", "press HouseFurnitures.OnInteriorFurnitureRightUp",
                    "press HouseFurnitures.OnInteriorFurnitureLeftUp", "press HouseFurnitures.OnInteriorFurnitureOk", "frames 1");
                Assert.Equal(new Vector3(12, 4, 12), Piece("FurnitureDeck004").transform.position);
                Assert.Equal("In use", furnitures.interiorText[0].text);
                // Saved decrypts the file on disk, so this checks what was actually written, not
                // just what is in memory.
                Assert.True(game.Saved().furnitureUse[0]);

                // Launch resets the statics, and Enter(game) rebuilds House from the same save,
                // where the deck reappears at its saved position.
                game.Launch();
                Enter(game);
                furnitures = game.Find<HouseFurnitures>("HouseFurnitures");
                Assert.Equal(new Vector3(12, 4, 12), Piece("FurnitureDeck004").transform.position);
                // Skim takes the piece out of the room but keeps it owned: in use is false and
                // enabled stays true.
                game.Run("press HouseFurnitures.OnInteriorFurniture 0", "press HouseFurnitures.OnInteriorFurnitureSkim", "frames 1");
                Assert.Null(Piece("FurnitureDeck004"));
                Assert.False(game.Saved().furnitureUse[0]);
                Assert.True(game.Saved().furnitureEnable[0]);

                // Trash first opens a confirm panel naming the piece. Only TrashOK deletes it,
                // which hides the slot, destroys the chair object and clears enabled.
                game.Run("press HouseFurnitures.OnInteriorFurniture 1", "press HouseFurnitures.OnInteriorFurnitureTrash");
                Assert.True(furnitures.furnitureDeletePanel.activeSelf);
                Assert.Equal("Chair 1", furnitures.furnitureDeleteName.text);
                game.Run("press HouseFurnitures.OnInteriorFurnitureTrashOK", "frames 1");
                Assert.False(furnitures.furnitureDeletePanel.activeSelf);
                Assert.False(furnitures.interiorFurniturePanel[1].activeSelf);
                Assert.Null(Piece("FurnitureChair000"));
                Assert.False(game.Saved().furnitureEnable[1]);
                game.NoErrors();
            }
        }

        [Fact]
        public void PiecesStayInsideTheGridRotateOnlyWhereTheyFitAndOverlapsBlockOkButCarpets() {
            using (Game game = Enter(before: () => { CommonData.PickFurniture(0); CommonData.PickFurniture(6); CommonData.PickFurniture(3); })) {
                HouseFurnitures furnitures = game.Find<HouseFurnitures>("HouseFurnitures");
                GameObject ok = furnitures.furnitureOk.gameObject;
                // Slot 0 is the deck. It is placed at its starting tile so the bed in slot 1 has
                // something to overlap.
                game.Run("press HouseFurnitures.OnInteriorFurniture 0", "press HouseFurnitures.OnInteriorFurnitureOk");
                // The bed (3 x 3) starts at (1, 1) over the deck: both mark that tile and OK hides.
                game.Run("press HouseFurnitures.OnInteriorFurniture 1", "press HouseFurnitures.OnInteriorFurnitureLeftDown",
                    "press HouseFurnitures.OnInteriorFurnitureRightDown");
                // After the two presses the bed sits at (1, 1), where tile (1, 1) is marked in
                // both the old grid and the new grid.
                Assert.Equal(1, furnitures.transX);
                Assert.Equal(1, furnitures.transZ);
                Assert.True(furnitures.furnitureIsOld[1, 1] && furnitures.furnitureIsNew[1, 1]);
                Assert.Equal(10, EngineLoop.Objects.Count(o => o.name == "Quad" && o.activeSelf));
                Assert.False(ok.activeSelf);
                for (int i = 0; i < 4; i++) {
                    game.Run("press HouseFurnitures.OnInteriorFurnitureRightUp");
                }
                // Four right-up presses take x from 1 to 4, clear of the deck, so OK shows again
                // and confirming saves x 4.
                Assert.Equal(4, furnitures.transX);
                Assert.True(ok.activeSelf);
                game.Run("press HouseFurnitures.OnInteriorFurnitureOk");
                Assert.Equal(4, CommonData.saveData.furniturePosx[1]);
                // The case (3 x 1) turns where its turned length fits, and not at the edge.
                game.Run("press HouseFurnitures.OnInteriorFurniture 2", "press HouseFurnitures.OnInteriorFurnitureRightDown",
                    "press HouseFurnitures.OnInteriorFurnitureRotate");
                // At the edge the case does not turn, so the rotation stays 0.
                Assert.Equal(0, furnitures.transR);
                game.Run("press HouseFurnitures.OnInteriorFurnitureLeftUp", "press HouseFurnitures.OnInteriorFurnitureLeftUp",
                    "press HouseFurnitures.OnInteriorFurnitureRotate");
                // Two left-up moves give room, so the case turns to rotation 1, which is 90
                // degrees about y.
                Assert.Equal(1, furnitures.transR);
                Assert.Equal(90f, Piece("FurnitureCase000").transform.eulerAngles.y, 3);
                // Cancel leaves the case where it was, unconfirmed.
                game.Run("press HouseFurnitures.OnInteriorFurnitureCancel");
                // A carpet over the deck overlaps nothing.
                game.Run("press HouseFurnitures.OnInteriorFurniture 3");
                // The carpet in slot 3 sits over the deck and still keeps OK visible.
                Assert.True(ok.activeSelf);
                game.NoErrors();
            }
        }

        [Fact]
        public void TheMenuTabsTheHeartRefillThePotionStoreAndAStageButton() {
            using (Game game = Enter()) {
                MainContents menu = game.Find<MainContents>("MainContents");
                // Both lists start closed. The stage tab toggles its list, the store tab closes
                // the stage list, and the interior tab swaps the menu tabs for the interior tabs.
                Assert.False(menu.stageScrollView.activeSelf || menu.storeScrollView.activeSelf);
                game.Run("press MainContents.OnClickStageTab");
                Assert.True(menu.stageScrollView.activeSelf);
                game.Run("press MainContents.OnClickStageTab");
                Assert.False(menu.stageScrollView.activeSelf);
                game.Run("press MainContents.OnClickStageTab");
                game.Run("press MainContents.OnClickStoreTab");
                Assert.False(menu.stageScrollView.activeSelf);
                Assert.True(menu.storeScrollView.activeSelf);
                game.Run("press MainContents.OnClickInteriorTab");
                Assert.False(menu.storeScrollView.activeSelf);
                Assert.False(menu.menuTabs.activeSelf);
                Assert.True(menu.interiorTabs.activeSelf);
                // Buying a heart refill while hearts are full only shows a message, and the refill
                // costs 50 potions.
                game.Run("press MainContents.OnClickCloseTab", "press MainContents.OnClickStoreTabHeart", "press MainContents.OnClickStoreBuyHeartOK");
                Assert.True(menu.menuTabs.activeSelf);
                Assert.Equal("50", menu.storeBuyHeartPriceText.text);
                Assert.Contains("[msg] Your hearts are already full.", game.Lines);
                // With zero hearts the stage button stays in House. With zero potions the refill
                // is refused, and each refusal logs its message.
                CommonData.saveData.heart = 0;
                game.Run("press MainContents.OnClickStageButton MelloweenButton", "frames 1", "press MainContents.OnClickStoreBuyHeartOK");
                Assert.Equal("House", EngineLoop.SceneName);
                Assert.Contains("[msg] Not enough hearts.", game.Lines);
                Assert.Contains("[msg] Not enough potions.", game.Lines);
                // Sixty potions pay for the 50 refill, which leaves 10 and sets hearts to 5, and
                // the buy panel closes.
                CommonData.saveData.posion = 60;
                game.Run("press MainContents.OnClickStoreBuyHeartOK");
                Assert.Equal(5, game.Saved().heart);
                Assert.Equal(10, game.Saved().posion);
                Assert.False(menu.storeBuyHeartPanel.activeSelf);
                // The store purchase fails and logs the failed product, and the potion count does
                // not change.
                game.Run("press MainContents.OnClickStoreTabPotion 0", "frames 1");
                Assert.Contains(game.Lines, l => l.StartsWith("[log] OnPurchaseFailed: FAIL. Product: 'com.cyvovio.rainyspell.potion200'"));
                Assert.Equal(10, CommonData.saveData.posion);
                // Errors are checked before the stage button is pressed, so frames of the later
                // scene load are not judged.
                game.NoErrors();
                // Starting a stage spends one heart, going from 5 to 4, and goes through Loading,
                // which requests Melloween.
                game.Run("press MainContents.OnClickStageButton MelloweenButton", "frames 2");
                Assert.Equal(4, game.Saved().heart);
                Assert.Equal("Loading", EngineLoop.SceneName);
                Assert.Contains("[scene] requested Melloween", game.Lines);
            }
        }

        [Fact]
        public void TheMissionPopupShowsTheMissionAndCompleteClearsItOnlyWithTheFruit() {
            // The fruit kind and count are read inside the before action, right after the mission
            // is made, for use in later asserts.
            Common.FRUITS fruit = Common.FRUITS.NONE;
            int count = 0;
            using (Game game = Enter(before: () => {
                CommonData.MakeMission(Common.STAGES.STAGES_MELLOWEEN);
                fruit = CommonData.GetMissionFruitKind();
                count = CommonData.GetMissionFruitCnt();
            })) {
                MissionPopupPanel popup = game.Find<MissionPopupPanel>("MissionPopupPanel");
                Assert.True(popup.gameObject.activeSelf);
                // With no fruit the popup shows 0 of the count, Complete is not interactable, and
                // pressing it leaves the mission in place.
                Assert.Equal("0 / " + count, popup._fruitCountText[0].text);
                Assert.False(popup._completeButton.GetComponent<Button>().interactable);
                Assert.Contains(EngineLoop.Objects, o => o.name.EndsWith("(Clone)") && o.transform.parent == game.Find<Transform>("MissionAnimals"));
                game.Run("press MainContents.OnClickMissionComplete");
                Assert.True(CommonData.CheckMissionExists());

                // The fruit is added and House is reloaded so the popup reads the new count.
                CommonData.IncFruitCount(fruit, count);
                SceneManager.LoadScene("House");
                game.Run("frames 2");
                popup = game.Find<MissionPopupPanel>("MissionPopupPanel");
                MainContents menu = game.Find<MainContents>("MainContents");
                Assert.Equal(count + " / " + count, popup._fruitCountText[0].text);
                Assert.True(popup._completeButton.GetComponent<Button>().interactable);
                // Completing clears the mission, hides the popup and shows the thank-you view.
                // That view is still up after one second and gone after four.
                game.Run("press MainContents.OnClickMissionComplete");
                Assert.False(CommonData.CheckMissionExists());
                Assert.False(popup.gameObject.activeSelf);
                Assert.True(menu.completeView.activeSelf);
                Assert.Equal("Thank you!", menu.completeSpeechText.text);
                game.Run("seconds 1");
                Assert.True(menu.completeView.activeSelf);
                game.Run("seconds 3");
                Assert.False(menu.completeView.activeSelf);
                // Completion spends all of the mission fruit, adds the count to the points, and
                // leaves three pets enabled.
                Assert.Equal(0, CommonData.GetFruitCount(fruit));
                Assert.Equal(count, game.Saved().point);
                Assert.Equal(3, game.Saved().petEnable.Count(e => e));
                // The next mission completed shows the view again.
                CommonData.MakeMission(Common.STAGES.STAGES_MELLOWEEN);
                CommonData.IncFruitCount(CommonData.GetMissionFruitKind(), CommonData.GetMissionFruitCnt());
                // A second mission completed in the same scene shows the view again.
                game.Run("press MainContents.OnClickMissionComplete", "frames 1");
                Assert.True(menu.completeView.activeSelf);
                game.NoErrors();
            }
        }
    }
}
