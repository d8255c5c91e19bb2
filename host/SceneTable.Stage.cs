/*
 * Lays out the objects every stage scene shares, plus the extra ones of Intro. StageBase places
 * the player, camera and rain through PlayerCameraRain, then the mission animal, portal, box and
 * trap, and the StagePanels UI wired to them. It goes on with the battle ground and its slot
 * objects for each ally and the enemy, the hazards, the potions and the stage's fruits. StageBase
 * does not call Fill; its callers do, once their own objects are added. At places objects by world
 * position, which the stub physics reads to decide what is near what.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Host.SceneBuilder;
using Object = UnityEngine.Object;

namespace Host {

    /// <summary>The stage base (Intro and the six stages) and the Intro scene.</summary>
    public static partial class SceneTable {

        static void Intro() {
            // Intro is a full stage base whose portal leads to Melloween, plus the intro's own
            // objects; its single Fill at the end covers both.
            StageBase(Common.STAGES.STAGES_INTRO, Common.STAGES.STAGES_MELLOWEEN);
            GameObject animal = Add("IntroAnimal", typeof(AnimalAnimationCtrl), typeof(Animator)).At(-6, 0, 28);
            // The manager's animal focus is the intro animal, at (-6, 0, 28).
            Add("IntroManager", typeof(IntroManager)).Set("animalFocusTrsf", animal.transform);
            Add("IntroStateFire", typeof(IntroState), typeof(Collider)).At(0, 0, 15).Set("state", Common.INTROSTATE.INTROSTATE_FIRE);
            // The first animal trigger at z 24 and the rescued trigger at z 34 stand on either
            // side of the animal at z 28, on the same x of -6.
            Add("IntroStateAnimal1", typeof(IntroState), typeof(Collider)).At(-6, 0, 24).Set("state", Common.INTROSTATE.INTROSTATE_ANIMAL1);
            Add("IntroStateRescued", typeof(IntroState), typeof(Collider)).At(-6, 0, 34).Set("state", Common.INTROSTATE.INTROSTATE_RESCUED);
            Fill();
        }

        /// <summary>
        /// The player starts at (0, 1, 0); the props that look for the player around them
        /// (campfire, lightning, mission animal, portal) stand well apart from it and each other.
        /// </summary>
        static void StageBase(Common.STAGES stage, Common.STAGES next) {
            GameObject player = PlayerCameraRain(new Vector3(0, 1, 0));
            // This is the camera PlayerCameraRain has just added under that name.
            GameObject camera = GameObject.Find("CharacterCamera");

            // The request, progress and complete objects share one spot, 3 above the
            // MissionAnimals base at (-20, 0, 0). Each is added inside its Set call, so it exists
            // before it is stored.
            GameObject missionAnimals = Add("MissionAnimals", typeof(MissionAnimals)).At(-20, 0, 0)
                .Set("missionAnimalRequest", Add("missionAnimalRequest", typeof(MissionAnimal), typeof(Collider)).At(-20, 3, 0))
                .Set("missionAnimalProgress", Add("missionAnimalProgress", typeof(MissionAnimalProgress), typeof(Collider)).At(-20, 3, 0))
                .Set("missionAnimalComplete", Add("missionAnimalComplete", typeof(MissionAnimalComplete), typeof(Collider)).At(-20, 3, 0));
            // Two units from the mission animals, on the side toward the player start.
            Add("MissionAnimalTrigger", typeof(MissionAnimalTrigger), typeof(Collider)).At(-18, 0, 0);
            // The portal keeps the next stage, so reaching it leads there; it stands 20 behind the
            // start, with TeleportNext 2 further on.
            GameObject portal = Add("TeleportNextTrigger", typeof(TeleportNextTrigger), typeof(Collider)).At(0, 0, -20).Set("stage", next);
            Add("TeleportNext", typeof(TeleportNext)).At(0, 0, -22);

            // The box opens when its swinging marker is stopped inside the safe window, 0.4 to 0.6.
            GameObject safe = Add("boxBaseSafe");
            // The anchors cover 0.4 to 0.6 of the parent's width and all of its height.
            safe.GetComponent<RectTransform>().anchorMin = new Vector2(0.4f, 0);
            safe.GetComponent<RectTransform>().anchorMax = new Vector2(0.6f, 1);
            GameObject box = Add("Box", typeof(Box), typeof(Collider)).At(20, 0, -20).Set("boxBaseSafe", safe);
            // Box and trap take opposite corners, 20 units off on both x and z.
            GameObject holdTrap = Add("HoldTrap", typeof(HoldTrap), typeof(AudioSource), typeof(Collider)).At(-20, 0, -20);
            // Each battle button gets a BattleButton whose order is its index, so button 0 has
            // order 0. The boxEvent and holdTrapEvent lines store a new object on the Box or trap,
            // then read it back, so StagePanels and that prop hold the same object.
            GameObject stagePanels = Add("StagePanels", typeof(StagePanels), typeof(AudioSource))
                .Items("battleButton", Common.BATTLE_RHYTHM_CIRCLE_MAX, (item, i) => item.AddComponent(typeof(BattleButton)).gameObject.Set("order", i))
                .Items("battleButtonImage", Common.BATTLE_RHYTHM_CIRCLE_MAX)
                .Items("battleCircleImage", Common.BATTLE_RHYTHM_CIRCLE_MAX, (item, i) => item.AddComponent(typeof(BattleCircleImage)))
                .Set("characterCamera", camera.GetComponent<Camera>())
                .Set("characterPlayer", player.transform)
                .Set("nextStage", next)
                .Set("animalTrsf", missionAnimals.transform)
                .Set("portalTrsf", portal.transform)
                .Set("boxEvent", box.Set("boxEvent", new GameObject("boxEvent")).Get<GameObject>("boxEvent"))
                .Set("holdTrapEvent", holdTrap.Set("holdTrapEvent", new GameObject("holdTrapEvent")).Get<GameObject>("holdTrapEvent"));
            // The panels whose Image the code reads.
            foreach (string panel in new[] { "endUIBlackpanel", "battlePanel" }) {
                stagePanels.Set(panel, Add(panel, typeof(Image)));
            }
            // Give up and Cancel start closed, as StagePanels' own cancel handler leaves them.
            foreach (string button in new[] { "battleEndGiveupButton", "battleEndCancelButton" }) {
                // The object is made inactive before its Button is stored.
                stagePanels.Set(button, Add(button, typeof(Button)).Inactive().GetComponent<Button>());
            }
            // MaterialButton carries an Image as well as its Button.
            stagePanels.Set("MaterialButton", Add("MaterialButton", typeof(Button), typeof(Image)).GetComponent<Button>());
            // The battle's message fades itself out.
            stagePanels.Set("battleMessage", Add("battleMessage", typeof(Text), typeof(BattleMessage)).GetComponent<Text>());

            // The battle is fought by the campfire (the player stands within its reach, so the rain's
            // drain is made up while it lasts): the friends in a row, the enemy facing them.
            GameObject battle = Add("BattleManager", typeof(BattleManager), typeof(AudioSource)).Items("attributeMaterial", Common.ATTRIBUTE_KIND_MAX)
                .Set("battleBase", Add("battleBase").At(0, 0, 37)).Set("battleBaseMe", Add("battleBaseMe").At(0, 1, 31))
                .Set("battleBaseEnd", Add("battleBaseEnd").At(0, 1, 29)).Set("battleBaseCamera", Add("battleBaseCamera").At(0, 2, 32))
                .Set("battleEnemyCamera", Add("battleEnemyCamera").At(0, 1, 40));
            // slotNum counts allies only: Ally000 goes to x -3, Ally001 to 0 and Ally002 to 3, all
            // at z 34. Enemy000 goes to (0, 0, 40) and leaves the count unchanged.
            int slotNum = 0;
            foreach (string slot in new[] { "Ally000", "Ally001", "Ally002", "Enemy000" }) {
                Add("BattleBase" + slot).At(slot == "Enemy000" ? 0 : 3 * slotNum++ - 3, 0, slot == "Enemy000" ? 40 : 34);
                // Only BattleBase is placed; the name, icon, text, gauge and particle objects of
                // each slot stay at the origin. Their names end in the slot, e.g.
                // BattleHealthTextAlly001.
                Add("BattleName" + slot, typeof(TextMesh));
                Add("BattleAttributeIcon" + slot, typeof(MeshRenderer));
                foreach (string text in new[] { "BattleAttributeText", "BattleHealthText", "BattlePowerText", "BattleHealText" }) {
                    Add(text + slot, typeof(BattleTextAim), typeof(TextMesh));
                }
                // The health gauge's frame is an object of its own, made in the same call.
                Add("BattleHealthValue" + slot, typeof(BattleGuageAim)).Set("frame", Add("BattleHealthFrame" + slot));
                Add("BattleAngerParticle" + slot);
            }

            Add("StageNotification", typeof(StageNotification));
            Add("RemainderMaterial", typeof(RemainderMaterial)).Items("fruitImage", 2).Items("fruitCountText", 2);
            Add("MessageContents", typeof(MessageContents)).Items("msgText", Common.MSG_MAX);
            // FruitObjects is sized to the fruit mission kinds, while FruitImages and
            // FruitCountTexts get one entry each.
            Add("MissionUI", typeof(MissionUI)).Items("FruitObjects", Common.FRUIT_MISSION_KIND_MAX).Items("FruitImages", 1).Items("FruitCountTexts", 1);

            Add("CampFire", typeof(CampFire), typeof(AudioSource)).At(0, 0, 30);
            // The lightning is a prefab, not a scene object, and ThunderLocalCtrl keeps its
            // MyLightning as the template.
            GameObject lightning = EngineLoop.Prefab("Lightning");
            lightning.AddComponent(typeof(MyLightning));
            lightning.AddComponent(typeof(LineRenderer));
            Add("ThunderLocalCtrl", typeof(ThunderLocalCtrl), typeof(AudioSource)).At(30, 1, 0).Set("Lightningpref", lightning.GetComponent<MyLightning>());
            GameObject light = Add("DirectionalLight", typeof(DirectionalLightCtrl), typeof(AudioSource), typeof(Light));
            // The Light stored is the one on this same object.
            light.Set("theLight", light.GetComponent<Light>());
            // moveFrom lies on the tornado's own position, and moveTo 10 further along z.
            Add("Tornado", typeof(Tornado), typeof(AudioSource), typeof(Collider)).At(20, 0, 20)
                .Set("moveFrom", Add("moveFrom").At(20, 0, 20)).Set("moveTo", Add("moveTo").At(20, 0, 30));
            Add("throwDown", typeof(throwDown), typeof(Collider)).At(10, 0, -10);
            // The tile hangs until it is stepped on.
            Add("DropingTile", typeof(DropingTile), typeof(Rigidbody), typeof(Collider)).At(-10, 0, -10).GetComponent<Rigidbody>().useGravity = false;
            // MovingTile takes a Vector3 target, not an object: 10 further along z from its start.
            Add("MovingTile", typeof(MovingTile), typeof(Collider)).At(-10, 0, 10).Set("moveTo", new Vector3(-10, 0, 20));
            Add("Potions", typeof(Potions), typeof(Collider)).At(10, 0, 10).Set("potionCount", 10);
            // Five of each of the stage's fruits (missions ask up to five of one), a row of each.
            int fruitObject = 0;
            for (int i = 0; i < Common.FRUIT_KIND_MAX; i++) {
                // The stage test does not change with j, so it passes only kinds of this stage.
                // fruitObject advances only after a fruit is added, because a failed test stops
                // the loop before its increments run.
                for (int j = 0; j < 5 && Common.FRUIT_INFO[i].GetStage() == stage; j++, fruitObject++) {
                    // The first five fruits stand at x 5, the later ones at x -5, at z 5, 7, 9,
                    // 11, 13. For a stage with two kinds, Fruit0 to Fruit4 are the first kind and
                    // Fruit5 to Fruit9 the second.
                    Add("Fruit" + fruitObject, typeof(Fruits), typeof(Collider)).At(fruitObject < 5 ? 5 : -5, 0, 5 + 2 * j).Set("fruit", (Common.FRUITS)i);
                }
            }
        }

        /// <summary>CharacterPlayer at the place given, the camera behind it, and the rain; gives the player.</summary>
        static GameObject PlayerCameraRain(Vector3 at) {
            GameObject player = Add("CharacterPlayer", typeof(Character), typeof(CharacterAni), typeof(Animation), typeof(Rigidbody), typeof(Collider))
                .Tag("PLAYER").At(at.x, at.y, at.z);
            // The camera starts 4 above and 5 behind the player and takes the player as its
            // target.
            GameObject camera = Add("CharacterCamera", typeof(Camera), typeof(CharacterCamera), typeof(BlurOptimized))
                .At(at.x, at.y + 4, at.z - 5).Set("trsfTarget", player.transform);
            GameObject rainBend = Add("RainBend", typeof(RainBend), typeof(ParticleAnimator));
            Add("RainSpit", typeof(RainSpit), typeof(ParticleAnimator));
            Add("Rain", typeof(Rain)).Set("trsfCharacter", player.transform).Set("trsfCamera", camera.transform);
            // Set returns the player object, so this gives the player with its rain set to the
            // RainBend.
            return player.Set("rain", rainBend.GetComponent<RainBend>());
        }

        /// <summary>
        /// Sets the world position and returns the object, so it chains with Add and Set.
        /// </summary>
        static GameObject At(this GameObject go, float x, float y, float z) {
            go.transform.position = new Vector3(x, y, z);
            return go;
        }
    }
}
