using UnityEngine;
using Object = UnityEngine.Object;

namespace Host {

    /// <summary>The prefabs of the animals (Common.MISSION_ANIMAL_INFO), which belong to no scene.</summary>
    public static partial class SceneTable {
        /// <summary>
        /// PetMainAction and PetBattleAction both disabled (the code enables the one it uses), Animator,
        /// Rigidbody, Collider, and a child levelText with TextMesh for PetMainAction's levelText; null for
        /// a path that is not an animal's.
        /// </summary>
        static Object AnimalPrefab(string path) {
            foreach (Common.MissionAnimalInfo info in Common.MISSION_ANIMAL_INFO) {
                if (info.GetPrefebs() != path) {
                    continue;
                }
                GameObject animal = EngineLoop.Prefab(path.Substring(path.LastIndexOf('/') + 1));
                ((Behaviour)animal.AddComponent(typeof(PetMainAction))).enabled = false;
                ((Behaviour)animal.AddComponent(typeof(PetBattleAction))).enabled = false;
                animal.AddComponent(typeof(Animator));
                animal.AddComponent(typeof(Rigidbody));
                animal.AddComponent(typeof(Collider));
                GameObject levelText = EngineLoop.Prefab("levelText");
                levelText.AddComponent(typeof(TextMesh));
                levelText.transform.parent = animal.transform;
                animal.GetComponent<PetMainAction>().levelText = levelText;
                return animal;
            }
            return null;
        }
    }
}
