/*
 * Drives the Intro scene through a Game object fed with script commands (seconds, frames, press,
 * collide, tap, drag), and after each step checks the shared static state in CommonData and the
 * objects in the scene. Each test starts from ToIntro and disposes its Game when the using block
 * ends. The first test walks the intro states in order, from the rain to the request for Main. The
 * other tests check steering, rain damage, respawn and camera placement inside the intro.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {

    public class IntroTests {
        /// <summary>
        /// Creates a fresh Game and runs it until the Intro scene has loaded; the caller owns the
        /// returned Game and must dispose it.
        /// </summary>
        static Game ToIntro() {
            Game game = new Game();
            game.RunUntilScene("Intro");
            return game;
        }

        /// <summary>
        /// The player is looked up by name on every read, so this always returns the
        /// CharacterPlayer of the scene that is loaded now.
        /// </summary>
        static Transform Player { get { return GameObject.Find("CharacterPlayer").transform; } }

        [Fact]
        public void TutorialRunsFromTheRainToMain() {
            using (Game game = ToIntro()) {
                Text narration = game.Find<Text>("narrationText");
                // At 4.5 seconds the intro is still in INTROSTATE_NON, and the first narration
                // line is expected one second later.
                game.Run("seconds 4.5");
                Assert.Equal(Common.INTROSTATE.INTROSTATE_NON, CommonData.introState);
                game.Run("seconds 1");
                Assert.Equal("It has been raining for days. The rain drains your energy.", narration.text);
                // Two narration confirmations, each followed by two frames, move the intro into
                // INTROSTATE_RUN.
                game.Run("press IntroManager.OnNarrationOk", "frames 2", "press IntroManager.OnNarrationOk", "frames 2");
                Assert.Equal(Common.INTROSTATE.INTROSTATE_RUN, CommonData.introState);
                game.Run("seconds 6.5");
                Assert.Contains("[msg] Tap to walk.", game.Lines);
                // Touching the fire trigger and confirming its narration leads to the rotation
                // step; the animal trigger then points the shared focus transform at IntroAnimal.
                game.Run("collide CharacterPlayer IntroStateFire", "frames 2", "press IntroManager.OnNarrationOk", "frames 2");
                Assert.Equal(Common.INTROSTATE.INTROSTATE_ROTATION, CommonData.introState);
                game.Run("collide CharacterPlayer IntroStateAnimal1", "frames 2");
                Assert.Equal(GameObject.Find("IntroAnimal").transform, CommonData.unitPositionTrsf);
                game.Run("press IntroManager.OnNarrationOk", "frames 2", "press IntroManager.OnNarrationOk", "frames 2");
                Assert.Equal(Common.INTROSTATE.INTROSTATE_JUMP, CommonData.introState);
                game.Run("collide CharacterPlayer IntroStateRescued", "frames 2", "press IntroManager.OnNarrationOk", "frames 2");
                Assert.Equal(Common.INTROSTATE.INTROSTATE_END, CommonData.introState);
                Assert.Equal(1, game.Find<Animator>("IntroAnimal").GetInteger("animation"));
                Assert.True(GameObject.Find("homeButton").activeSelf);
                // The save keeps stage -1 for the whole intro; only the last confirmation and the
                // move to Main are expected to set it to 0.
                Assert.Equal(-1, CommonData.saveData.stage);
                game.NoErrors();
                game.Run("press IntroManager.OnNarrationOk");
                game.RunUntilScene("Main");
                game.Run("frames 2");
                Assert.Equal(0, CommonData.saveData.stage);
                Assert.Contains("[scene] requested Main", game.Lines);
                game.NoErrors();
            }
        }

        [Fact]
        public void TapDragAndSwipesSteerThePlayer() {
            using (Game game = ToIntro()) {
                // Gets past the two opening narrations so the player can be steered before the
                // first tap.
                game.Run("seconds 5.5", "press IntroManager.OnNarrationOk", "frames 2", "press IntroManager.OnNarrationOk", "seconds 1.1");
                Vector3 start = Player.position;
                game.Run("tap 375 700", "seconds 0.5");
                Assert.True(CommonData.heightPower > 0.5f);
                Assert.True(Player.position.z > start.z + 0.5f);

                // A 200-pixel horizontal drag over 10 steps turns the player to a yaw of 40
                // degrees. With the rotation setting on, the same drag is expected to leave the
                // yaw at 0, so the setting changes how drags steer.
                game.Run("drag 200 600 400 600 10");
                Assert.Equal(40f, Player.eulerAngles.y, 1);
                CommonData.SetSettingRotation(true);
                game.Run("drag 200 600 400 600 10");
                Assert.Equal(0f, Player.eulerAngles.y, 1);

                // Two swipes from y 900 to y 500 make heightPower negative, and the player's z
                // then falls over the next frames.
                game.Run("drag 375 900 375 500 5", "drag 375 900 375 500 5");
                Assert.True(CommonData.heightPower < 0f);
                float z = Player.position.z;
                game.Run("frames 5");
                Assert.True(Player.position.z < z);

                Rigidbody body = Player.GetComponent<Rigidbody>();
                game.Run("seconds 1", "drag 375 500 375 900 5", "drag 375 500 375 900 5");
                Assert.Equal(Common.JUMP_POWER, body.velocity.y, 3);

                // While popupPanel is set, a tap is expected to leave heightPower at 0.
                CommonData.popupPanel = true;
                game.Run("seconds 1", "tap 375 700");
                Assert.Equal(0f, CommonData.heightPower);
            }
        }

        [Fact]
        public void RainDrainsEnergyByItsTypeAndRecoloursItself() {
            using (Game game = ToIntro()) {
                ParticleAnimator rain = game.Find<ParticleAnimator>("RainBend");
                Text warning = game.Find<Text>("NotificationText");
                bool warned = false;
                // Samples the rain in ten-second periods (2 + 1 + 7 seconds), for at most 20
                // periods, and stops at the first rain type that is not normal.
                for (int period = 0; period < 20 && !warned; period++) {
                    game.Run("seconds 2");
                    float energy = CommonData.energy;
                    game.Run("seconds 1");
                    // One second of rain is expected to take exactly RainDamage() for the current
                    // type, to two decimals, and the fifth colour key of the rain to match
                    // RainColor().
                    Assert.Equal(energy - CommonData.RainDamage(), CommonData.energy, 2);
                    Assert.Equal(CommonData.RainColor(), rain.colorAnimation[4]);
                    if (CommonData.rainType != Common.RAIN_TYPE_NORMAL) {
                        warned = true;
                        Assert.Equal(CommonData.rainType == Common.RAIN_TYPE_ACIDIC ? "Acid rain! Energy drains faster." : "Poison rain! Energy drains fast.", warning.text);
                        Assert.True(warning.color.a > 0f);
                    } else {
                        game.Run("seconds 7");
                    }
                }
                Assert.True(warned);
            }
        }

        [Fact]
        public void DeathInTheIntroRespawnsAtTheCheckpointForFree() {
            using (Game game = ToIntro()) {
                game.Run("seconds 1");
                // With the checkpoint at (0,0,30), the player is expected to respawn at (1,1,31),
                // one unit along each axis from the checkpoint, with full energy.
                CommonData.stageRestPlaceVec = new Vector3(0, 0, 30);
                CommonData.energy = 0.01f;
                game.Run("frames 3");
                Assert.Equal(new Vector3(1, 1, 31), Player.position);
                Assert.Equal(Common.ENERGY_MAX, CommonData.energy, 0);
                Assert.Contains("[msg] Restarting from the checkpoint.", game.Lines);
                // Falling to y -31 also returns the player to the checkpoint. In the intro neither
                // death costs a heart: five remain and stageDie stays false.
                Player.position = new Vector3(1, -31, 31);
                game.Run("frames 3");
                Assert.Equal(new Vector3(1, 1, 31), Player.position);
                Assert.False(CommonData.stageDie);
                Assert.Equal(5, CommonData.saveData.heart);
            }
        }

        [Fact]
        public void CameraLooksUpInTheRainFollowsFromBehindAndTurnsToTheAnimal() {
            using (Game game = ToIntro()) {
                Transform camera = GameObject.Find("CharacterCamera").transform;
                game.Run("seconds 6");
                // A pitch of 270 degrees is -90, so during the rain the camera looks straight up
                // from below the player.
                Assert.Equal(270f, camera.eulerAngles.x, 1);
                Assert.True(camera.position.y < Player.position.y);
                game.Run("press IntroManager.OnNarrationOk", "frames 2", "press IntroManager.OnNarrationOk", "seconds 3");
                // After the narrations the camera is expected within 0.1 of a point 5 behind and 4
                // above the player, and after the animal trigger 3 in front of and 1.5 above
                // IntroAnimal.
                Vector3 behind = Player.position - Player.forward * 5 + Vector3.up * 4;
                Assert.True((camera.position - behind).magnitude < 0.1f);
                game.Run("collide CharacterPlayer IntroStateAnimal1", "seconds 3");
                Transform animal = GameObject.Find("IntroAnimal").transform;
                Assert.True((camera.position - (animal.position + animal.forward * 3 + Vector3.up * 1.5f)).magnitude < 0.1f);
            }
        }
    }
}
