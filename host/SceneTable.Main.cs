using System;
using UnityEngine;
using static Host.SceneBuilder;

namespace Host {

    /// <summary>Scene Main: the world between the stages, with its menus, store, pets, guide and doors.</summary>
    public static partial class SceneTable {
        // The popups MainPanels opens and closes; they start hidden, as its toggles and IsPanel expect.
        static readonly string[] mainPopups = { "stagePanel", "petPanel", "storePanel", "storeBuyHeartPanel", "storeBuyPotionPanel",
            "guidePanel", "purchaserPanel", "settingPanel", "quitPanel" };

        /// <summary>
        /// The player starts at Common.MAIN_PLAYER_START; the pets wander around Common.PET_WANDER_CENTER,
        /// where the pet focus rests; the teleport, the guide, the house door and the sea stand apart.
        /// </summary>
        static void Main() {
            Add("CommonData", typeof(CommonData));
            Add("MainWWW", typeof(MainWWW));
            Add("MessageContents", typeof(MessageContents)).Items("msgText", Common.MSG_MAX);
            Vector3 start = Common.MAIN_PLAYER_START;
            PlayerCameraRain(start);

            int products = Purchaser.ProductInfoList.Length;
            GameObject panels = Add("MainPanels", typeof(MainPanels), typeof(AudioSource))
                .Set("storePanel", Add("storePanel", typeof(StoreScrollView))
                    .Items("IAPButtons", products).Items("productName", products).Items("productCount", products).Items("productPrice", products))
                .Set("purchaserPanel", Add("purchaserPanel", typeof(PurchaserPanel)))
                .Items("stageButtonOpen", Common.STAGE_KIND_MAX).Items("stageButtonClose", Common.STAGE_KIND_MAX)
                .Items("stageNameText", Common.STAGE_KIND_MAX).Items("stagePotionText", Common.STAGE_KIND_MAX);

            Vector3 center = Common.PET_WANDER_CENTER;
            Add("Pets", typeof(Pets));
            Add("PetFocus", typeof(PetFocus)).At(center.x, center.y, center.z).Set("petBase", Add("petBase").At(center.x, center.y, center.z));
            GameObject teleportFocus = Add("TeleportFocus").At(start.x + 10, 0, start.z + 10);
            Add("TeleportTrigger", typeof(TeleportTrigger), typeof(Collider)).At(start.x + 10, 0, start.z + 12);
            Add("TeleportStage", typeof(TeleportStage)).At(start.x + 10, 0, start.z + 14).Set("focus", teleportFocus);
            Add("GuideTrigger", typeof(GuideTrigger), typeof(Collider)).At(start.x - 5, 0, start.z + 5);
            Add("BuildEnter", typeof(BuildEnter), typeof(Collider)).At(start.x, 0, start.z - 10);
            Add("Sea", typeof(Collider)).Tag("Sea").At(center.x, -5, center.z - 30);
            for (int i = 1; i <= 6; i++) {
                string name = "MapList00" + i;
                Add(name, typeof(MapList)).Tag(name);
            }
            Fill();
            panels.Closed(mainPopups);
        }
    }
}
