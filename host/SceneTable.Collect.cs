/*
 * Builds scene Collect: a CollectCtrl with six blank bgm clips, thirty friends that each point
 * back at it and carry their kind number, and a message list. Fill then gives every still-empty
 * object field a blank, and Under moves the named texts and images under their panels. Under has
 * to come after Fill, because the panels and texts it moves are the blanks Fill made.
 */
using UnityEngine;
using static Host.SceneBuilder;

namespace Host {

    public static partial class SceneTable {
        /// <summary>The friends book: thirty friends, five a stage, each standing in its page's slot (kind % 5).</summary>
        static void Collect() {
            GameObject ctrl = Add("CollectCtrl", typeof(CollectCtrl)).Items("bgmAudioClips", 6);
            GameObject[] friends = new GameObject[30];
            SkinnedMeshRenderer[] renderers = new SkinnedMeshRenderer[30];
            for (int i = 0; i < friends.Length; i++) {
                friends[i] = Add("Friend" + i.ToString("00"), typeof(AnimalDetail), typeof(Animator), typeof(Collider), typeof(SkinnedMeshRenderer))
                    .Set("collectObject", ctrl).Set("animalKindNo", i);
                // Friends on the same slot of different pages share an x: friend 7 gives 7 % 5 =
                // 2, so x = (2 - 2) * 2 = 0, the same as friend 2; slot 0 sits at -4 and slot 4 at
                // 4.
                friends[i].transform.position = new Vector3((i % 5 - 2) * 2f, 0f, 0f);
                // Collected in the loop's order, so friendSkinnedMeshRenderers[i] is the renderer
                // of friendObjects[i].
                renderers[i] = friends[i].GetComponent<SkinnedMeshRenderer>();
            }
            ctrl.Set("friendObjects", friends).Set("friendSkinnedMeshRenderers", renderers);
            Add("MessageContents", typeof(MessageContents)).Items("msgText", 10);
            // Fill runs after every Set and Items, since it fills only fields that are still null.
            Fill();
            Under(ctrl, "collectionGeneralPanel", "titleText", "closeBtnText");
            Under(ctrl, "collectionDetailPanel", "npcNameText", "npcRequiredPointTitleText", "npcRequiredPointText",
                "npcAppearanceRatioTitleText", "npcAppearanceRatioText", "npcRequiredFruitTitleText", "npcRequiredFruitImage",
                "npcRequiredFruitCountText", "npcRescuedCountTitleText", "npcRescuedCountText", "backBtnText");
        }

        /// <summary>Puts the panel's texts and images under it, so they show and hide with it.</summary>
        static void Under(GameObject go, string panel, params string[] fields) {
            foreach (string f in fields) {
                // The text field has to hold a Component and the panel field a GameObject, or the
                // cast in Get throws.
                go.Get<Component>(f).transform.parent = go.Get<GameObject>(panel).transform;
            }
        }
    }
}
