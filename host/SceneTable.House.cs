using UnityEngine;
using UnityEngine.UI;
using static Host.SceneBuilder;

namespace Host {

    public static partial class SceneTable {
        static readonly string[] houseViews = { "stageScrollView", "inventoryScrollView", "missionScrollView", "completeView", "petScrollView",
            "storeScrollView", "storeBuyHeartPanel", "storeBuyPotionPanel", "buildScrollView", "tileScrollView", "wallScrollView",
            "furnitureScrollView", "furnitureControll", "interiorTabs" };
        static readonly string[] HouseStageButtons = { "Melloween", "Woodia", "Bambaba", "Wizrock", "Graveyard", "DesertValley" };

        // The floor of the room is at height 4 around the furniture grid (x and z 10 to 15). The
        // camera follows CameraTarget and looks 3 ahead of it, at Ground, so a tap at the screen's
        // centre lands on Ground.
        static void House() {
            Add("House", typeof(House));
            GameObject store = Add("storeScrollView", typeof(StoreScrollView))
                .Items("IAPButtons", 5).Items("productName", 5).Items("productCount", 5).Items("productPrice", 5);
            // The interior drives the menu's own list panels, so either handler opens one list.
            GameObject main = Add("MainContents", typeof(MainContents), typeof(AudioSource)).Set("storeScrollView", store);
            GameObject interior = Add("InteriorContents", typeof(InteriorContents), typeof(AudioSource));
            foreach (string field in new[] { "interiorTabs", "mainPanel", "furnitureScrollView", "furnitureControll" }) {
                GameObject panel = Add(field);
                main.Set(field, panel);
                interior.Set(field, panel);
            }
            // Each entry of the furniture list holds its button, name, image and status text.
            GameObject furnitures = Add("HouseFurnitures", typeof(HouseFurnitures)).Items("interiorFurniturePanel", 20);
            GameObject[] entries = furnitures.Get<GameObject[]>("interiorFurniturePanel");
            foreach (string field in new[] { "interiorButton", "interiorName", "interiorImage", "interiorText" }) {
                furnitures.Items(field, 20, (item, i) => item.transform.parent = entries[i].transform);
            }
            // The stage buttons of the house menu, tagged with their stage's name.
            foreach (string stage in HouseStageButtons) {
                Add(stage + "Button", typeof(Button)).Tag(stage);
            }
            GameObject target = Add("CameraTarget");
            target.transform.position = new Vector3(12.5f, 4f, 9.5f);
            Add("MainCamera", typeof(Camera), typeof(MainCamera)).Tag("MainCamera").Set("trsfTarget", target.transform);
            Add("MainCharacter", typeof(MainCharacter), typeof(MainCharacterAni), typeof(Animation), typeof(Rigidbody), typeof(Collider))
                .Tag("PLAYER").transform.position = new Vector3(14f, 4f, 10f);
            Add("BuildEntrance", typeof(BuildEntrance), typeof(Collider)).Tag("BUILDENTRANCE").transform.position = new Vector3(7f, 4f, 8f);
            Add("BuildExit", typeof(BuildExit), typeof(Collider)).Tag("BUILDEXIT").transform.position = new Vector3(7f, 4f, 6f);
            Add("BuildQuit", typeof(BuildQuit), typeof(Collider)).transform.position = new Vector3(7f, 4f, 4f);
            Add("Ground", typeof(Collider)).transform.position = new Vector3(12.5f, 4f, 12.5f);
            Add("MissionPopupPanel", typeof(MissionPopupPanel)).Set("_completeButton", Add("_completeButton", typeof(Button)))
                .Items("_fruitButton", 6, (item, i) => item.AddComponent(typeof(Image))).Items("_fruitCountText", 6);
            Add("MissionUI", typeof(MissionUI)).Items("FruitObjects", 6).Items("FruitImages", 1).Items("FruitCountTexts", 1);
            Add("MissionAnimals", typeof(MissionAnimals));
            Button material = Add("MaterialButton", typeof(Button), typeof(Image)).GetComponent<Button>();
            Add("StagePanels", typeof(StagePanels)).Set("MaterialButton", material).Inactive();
            Add("MessageContents", typeof(MessageContents)).Items("msgText", 10);
            Fill();
            // The menu's views and the interior's start closed, as their close handlers leave them.
            main.Closed(houseViews);
        }
    }
}
