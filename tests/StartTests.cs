/*
 * Tests drive a simulated Game through timed runs ("seconds N" or "frames N") and through Launch
 * relaunches. After each run they check shared static state: EngineLoop.SceneName, CommonData,
 * Purchaser and the log lines. Covered cases are the first launch, a returning launch, a missing
 * time server, a non-Android platform, the save cipher and save migration. Each Game is disposed
 * by its using block.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {

    public class StartTests {
        [Fact]
        public void FirstLaunchShowsTheLogosMakesTheSaveAndLoadsIntro() {
            using (Game game = new Game()) {
                // After 5 simulated seconds the logo image is expected to be nearly opaque, with
                // alpha above 0.9.
                game.Run("seconds 5");
                Assert.True(game.Find<Image>("CyvovioImage").color.a > 0.9f);
                // After 8.9 seconds in total the scene is still Start, and after 9.4 seconds it
                // has become Loading.
                game.Run("seconds 3.9");
                Assert.Equal("Start", EngineLoop.SceneName);
                game.Run("seconds 0.5");
                Assert.Equal("Loading", EngineLoop.SceneName);
                Assert.True(CommonData.timeInfo.IsServerTimestamp());
                Assert.True(Purchaser.Instance.IsInitialized());
                Assert.Equal(-1, CommonData.saveData.stage);
                Assert.Equal(2, CommonData.GetPetCnt());
                Assert.True(CommonData.CheckPart());
                // The save on disk must not contain a raw "{" (so it is not plain JSON), yet must
                // decrypt with the AESExam key to the stage -1 record.
                string save = File.ReadAllText(game.SaveFile);
                Assert.DoesNotContain("{", save);
                Assert.Contains("\"stage\":-1", CommonAES.AESDecrypt256(save, CommonAES.AESExam()));
                game.Run("seconds 3");
                Assert.Contains("[scene] requested Intro", game.Lines);
            }
        }

        [Fact]
        public void ReturningLaunchGoesToIntroUntilAStageIsReachedThenToMain() {
            using (Game game = new Game()) {
                game.Run("seconds 10");
                // Part 3 is recorded before relaunching so the test can confirm the second launch
                // leaves it unchanged.
                int part = CommonData.GetPart(3);
                game.Launch();
                game.Run("seconds 13");
                Assert.Equal(part, CommonData.GetPart(3));
                Assert.Contains("[scene] requested Intro", game.Lines);
                // The stage is set back to -1 before SetStage, and the next launch is expected to
                // leave stage 0 and request Main.
                CommonData.saveData.stage = -1;
                CommonData.SetStage(Common.STAGES.STAGES_MELLOWEEN);
                game.Launch();
                game.Run("seconds 13");
                Assert.Equal(0, CommonData.saveData.stage);
                Assert.Contains("[scene] requested Main", game.Lines);
            }
        }

        [Fact]
        public void WithoutTheTimeServerTheSplashWaits() {
            using (Game game = new Game(timeServer: false)) {
                game.Run("seconds 15");
                Assert.Equal("Start", EngineLoop.SceneName);
                Assert.False(CommonData.timeInfo.IsServerTimestamp());
            }
        }

        [Fact]
        public void OffAndroidTheSplashShowsTheErrorAndStays() {
            using (Game game = new Game()) {
                // The platform is changed after the Game is built but before it runs, so the
                // splash starts on a non-Android platform.
                Application.platform = RuntimePlatform.LinuxPlayer;
                game.Run("seconds 15");
                Assert.Equal("Start", EngineLoop.SceneName);
                Assert.Equal("This game runs on Android devices only.", game.Find<Text>("ErrorText").text);
            }
        }

        [Fact]
        public void SaveCipherRoundTripsAndAnotherKeyFails() {
            string cipher = CommonAES.AESEncrypt256("{\"stage\":3}", "1.2.3.");
            // Encrypting the same text with the same key twice gives different ciphers, yet each
            // one decrypts back to the original.
            Assert.NotEqual(cipher, CommonAES.AESEncrypt256("{\"stage\":3}", "1.2.3."));
            Assert.Equal("{\"stage\":3}", CommonAES.AESDecrypt256(cipher, "1.2.3."));
            string wrong;
            // A wrong key may either throw or return other text; a throw is treated as a null
            // result so both outcomes fail the equality.
            try {
                wrong = CommonAES.AESDecrypt256(cipher, "1.2.4.");
            } catch (System.Security.Cryptography.CryptographicException) {
                wrong = null;
            }
            Assert.NotEqual("{\"stage\":3}", wrong);
        }

        [Fact]
        public void AnOldSaveIsBackedUpAndMigrated() {
            using (Game game = new Game()) {
                game.Run("frames 1");
                MaterialInfo old = new MaterialInfo();
                old.stage = 0;
                File.WriteAllText(game.SaveFile, CommonAES.AESEncrypt256(JsonUtility.ToJson(old), CommonAES.AESExam()));
                game.Launch();
                game.Run("frames 1");
                Assert.True(File.Exists(game.SaveFile + "0.0.0.0"));
                Assert.Equal("1.0.1.0", CommonData.saveData.GetVersion());
                Assert.Equal(2, CommonData.GetPetCnt());
                Assert.Equal("1.0.1.0", game.Saved().GetVersion());
            }
        }
    }
}
