/*
 * Drives the collection book scene from start to finish through the Game harness. Each test plays
 * the splash and writes a rescue count straight into the shared save data. It then asks for the
 * Collect stage by loading the Loading scene, and checks the texts, audio clips, shown friends,
 * colours and camera positions that follow from button presses and clicks. The order inside Enter
 * matters: the rescue count is written before the book is loaded, so the book sees it when it
 * builds. The last test checks only the static friend and fruit tables and loads no scene.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests {

    public class CollectTests {
        /// <summary>Plays the splash (whose lines are dropped), sets one kind's rescue count, and enters the book as MainPanels.OnCollect does.</summary>
        static Game Enter(int kind, int rescued) {
            // The constructor restores the recorded statics and uses a fresh data folder, so save
            // data written here does not reach other tests.
            Game game = new Game();
            // Ten seconds lets the splash finish before save data is touched.
            game.Run("seconds 10");
            // For example, Enter(2, 1) marks friend index 2 as rescued once, and the first test
            // reads this as full colour on that friend.
            CommonData.saveData.animalCollect[kind] = rescued;
            game.Lines.Clear();
            // The stage is set before Loading is loaded, and after three seconds Loading has moved
            // on to Collect.
            CommonData.SetStageCurrent(Common.STAGES.STAGES_COLLECT);
            SceneManager.LoadScene("Loading");
            game.Run("seconds 3");
            // Each test starts inside the book, or fails here.
            Assert.Equal("Collect", EngineLoop.SceneName);
            return game;
        }

        static string Text(Game game, string name) { return game.Find<Text>(name).text; }

        [Fact]
        public void TheBookShowsFiveFriendsAStageRescuedOnesLitAndPagesRoundTheSixStages() {
            // Friend 2 is rescued, so page 0 holds friends 0 to 4 with exactly one of them lit.
            using (Game game = Enter(2, 1)) {
                CollectCtrl book = game.Find<CollectCtrl>("CollectCtrl");
                Assert.Equal("Melloween Friends", Text(game, "titleText"));
                Assert.Equal(book.bgmAudioClips[0], book.bgmAudioSource.clip);
                Assert.True(book.friendObjects[4].activeSelf);
                Assert.False(book.friendObjects[5].activeSelf);
                // A rescued friend keeps red at 1, and an unrescued one is dimmed to 0.1.
                Assert.Equal(1f, book.friendSkinnedMeshRenderers[2].material.color.r);
                Assert.Equal(0.1f, book.friendSkinnedMeshRenderers[1].material.color.r);
                // Next goes to page 1: friends 5 to 9 show, friend 4 hides, and clip 1 plays.
                game.Run("press CollectCtrl.OnNextFriends");
                Assert.Equal("Woodia Friends", Text(game, "titleText"));
                Assert.Equal(book.bgmAudioClips[1], book.bgmAudioSource.clip);
                Assert.False(book.friendObjects[4].activeSelf);
                Assert.True(book.friendObjects[5].activeSelf && book.friendObjects[9].activeSelf);
                // Two presses back from page 1 wrap round to page 5, the last of six, with friends
                // 25 to 29 and clip 5.
                game.Run("press CollectCtrl.OnPreviousFriends", "press CollectCtrl.OnPreviousFriends");
                Assert.Equal("Desert Valley Friends", Text(game, "titleText"));
                Assert.Equal(book.bgmAudioClips[5], book.bgmAudioSource.clip);
                Assert.True(book.friendObjects[25].activeSelf && book.friendObjects[29].activeSelf);
                Assert.False(book.friendObjects[0].activeSelf);
                // Next from the last page wraps round to the first.
                game.Run("press CollectCtrl.OnNextFriends", "frames 1");
                Assert.Equal("Melloween Friends", Text(game, "titleText"));
                game.NoErrors();
            }
        }

        [Fact]
        public void ClickingAFriendShowsItsDetailsARescuedOneReactsAndBackZoomsOut() {
            // Friend 3 is rescued twice, and friend 4 is not rescued at all.
            using (Game game = Enter(3, 2)) {
                Camera camera = game.Find<CollectCtrl>("CollectCtrl").mainCamera;
                Animator pona = game.Find<Animator>("Friend03");
                // Idle is animation 1. A click on a rescued friend sets 2 to 4 for a moment, and
                // it is back to 1 within two seconds.
                Assert.Equal(1, pona.GetInteger("animation"));
                game.Run("click Friend03");
                Assert.InRange(pona.GetInteger("animation"), 2, 4);
                Assert.Equal("Pona", Text(game, "npcNameText"));
                // These detail texts are pinned to the game's table entry for this friend.
                Assert.Equal("10", Text(game, "npcRequiredPointText"));
                Assert.Equal("20%", Text(game, "npcAppearanceRatioText"));
                Assert.Equal("FruitsImage/carrot", game.Find<Image>("npcRequiredFruitImage").overrideSprite.name);
                Assert.Equal("4", Text(game, "npcRequiredFruitCountText"));
                Assert.Equal("2", Text(game, "npcRescuedCountText"));
                Assert.False(Player.Named("collectionGeneralPanel").activeSelf);
                game.Run("seconds 2");
                Assert.Equal(1, pona.GetInteger("animation"));
                // After two seconds the camera rests within 0.1 of a point 1.5 above the friend
                // and 2.5 further along z.
                Vector3 near = Player.Named("Friend03").transform.position + new Vector3(0f, 1.5f, 2.5f);
                Assert.True((camera.transform.position - near).magnitude < 0.1f);
                // A friend with zero rescues shows its details but stays at idle animation 1.
                game.Run("click Friend04");
                Assert.Equal(1, game.Find<Animator>("Friend04").GetInteger("animation"));
                Assert.Equal("0", Text(game, "npcRescuedCountText"));
                game.Run("press CollectCtrl.OnBackBtnClick", "frames 1");
                Assert.True(Player.Named("collectionGeneralPanel").activeSelf);
                Assert.False(Player.Named("collectionDetailPanel").activeSelf);
                // Back returns the camera to within 0.01 of the default camera transform, offset
                // by (0, 0.01, -0.5).
                Vector3 far = Player.Named("defaultCameraTrsf").transform.position + new Vector3(0f, 0.01f, -0.5f);
                Assert.True((camera.transform.position - far).magnitude < 0.01f);
                game.NoErrors();
            }
        }

        [Fact]
        public void CloseGoesBackToMainThroughLoading() {
            using (Game game = Enter(0, 0)) {
                // Close loads Loading at once with the stage set to main, and after three seconds
                // Loading reports that it requested Main.
                game.Run("press CollectCtrl.OnCloseBtnClick", "frames 1");
                Assert.Equal("Loading", EngineLoop.SceneName);
                Assert.Equal(Common.STAGES.STAGES_MAIN, CommonData.GetStageCurrentNum());
                game.Run("seconds 3");
                Assert.Contains("[scene] requested Main", game.Lines);
            }
        }

        [Fact]
        public void EachPageHoldsItsStagesFiveFriendsAndTheirFruitGrowsThere() {
            // Thirty friends make six stages of five each. Integer division maps index to stage,
            // so friend 17 gives 17 / 5 = 3, the fourth stage. Each friend's fruit must grow in
            // that same stage.
            for (int i = 0; i < 30; i++) {
                Common.MissionAnimalInfo info = Common.MISSION_ANIMAL_INFO[i];
                Assert.Equal((Common.STAGES)(i / 5), info.GetStage());
                Assert.Equal(info.GetStage(), Common.FRUIT_INFO[(int)info.GetFruit()].GetStage());
            }
        }
    }
}
