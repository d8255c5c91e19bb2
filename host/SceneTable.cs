/*
 * Maps each scene name to the method that builds it and answers prefab loads for EngineLoop. Each
 * builder adds its objects, then calls Fill, so Fill sees the whole scene. The stage scenes come
 * from one loop, each closure keeping its own stage and next.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using static Host.SceneBuilder;

namespace Host {

    /// <summary>The scenes the code loads, built from ../shared/scenes.md, and the prefabs Resources.Load finds.</summary>
    public static partial class SceneTable {
        public static void Register() {
            EngineLoop.Scenes["Start"] = Start;
            EngineLoop.Scenes["Loading"] = Loading;
            EngineLoop.Scenes["Intro"] = Intro;
            EngineLoop.Scenes["Main"] = Main;
            EngineLoop.Scenes["Collect"] = Collect;
            EngineLoop.Scenes["House"] = House;
            // The six stages: the stage base, each with the stage after it (DesertValley's leads home).
            for (int i = Common.STAGE_KIND_MIN; i < Common.STAGE_KIND_MAX; i++) {
                Common.STAGES stage = (Common.STAGES)i;
                // Each stage leads to stage + 1; the last one, i = STAGE_KIND_MAX - 1, leads to
                // STAGES_MAIN. Both locals are declared inside the loop, so each closure keeps its
                // own pair.
                Common.STAGES next = i + 1 < Common.STAGE_KIND_MAX ? stage + 1 : Common.STAGES.STAGES_MAIN;
                EngineLoop.Scenes[Common.GetStageKindName(stage)] = () => {
                    // StageBase leaves Fill to its caller, so the stage scenes call it here.
                    StageBase(stage, next);
                    Fill();
                };
            }
            EngineLoop.Prefabs = Prefab;
        }

        static void Start() {
            Add("CommonStart", typeof(CommonStart), typeof(AudioSource));
            Add("CommonData", typeof(CommonData));
            Add("MessageContents", typeof(MessageContents)).Items("msgText", 10);
            Fill();
        }

        static void Loading() {
            Add("StageLoading", typeof(StageLoading))
                .Set("loadingColors", new Color[] { new Color(1f, 0.8f, 0.2f), new Color(0.3f, 0.8f, 1f), new Color(0.6f, 1f, 0.4f) });
            Fill();
        }

        static Object Prefab(string path) {
            // The name is the text after the last '/'. A path equal to that name's furniture
            // prefab path gives a blank prefab; any other path is tried as an animal, which gives
            // null when it is not one.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (path == Common.GetFurnitureKindPrefabs(Common.GetFurnitureKindNum(name))) {
                return EngineLoop.Prefab(name);
            }
            return AnimalPrefab(path);
        }
    }
}
