/*
 * Shows the current stage's name and the two fruits that belong to that stage, with their counts.
 * Start sets the localized stage name and the two fruit sprites. LateUpdate rewrites the two
 * counts every frame from CommonData.GetMapFruitCount. Both methods switch on the stage name, and
 * each case must list its fruits in the same order in both switches so that each count sits under
 * its own sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemainderMaterial : MonoBehaviour {

    public Text StageNameText;

    public Image[] fruitImage;

    public Text[] fruitCountText;

    // Use this for initialization
    void Start() {

        // For the stage Woodia the key is Stage.Woodia. When the lookup returns null or the key
        // itself, the raw stage name is shown instead.
        string texfName = "Stage." + CommonData.GetStageCurrentName();
        string displayName = CommonData.languageManager.GetTextValue(texfName);
        if (displayName == null || displayName == texfName)
        {
            StageNameText.text = CommonData.GetStageCurrentName();
        }
        else
        {
            StageNameText.text = displayName;
        }

        // fruitImage needs at least two entries, because each case fills slot 0 and slot 1.
        switch (CommonData.GetStageCurrentName())
        {
            case "Melloween":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.APPLE));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.CARROT));
                break;

            case "Woodia":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.GRAPE));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.TOMATO));
                break;

            case "Bambaba":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.BANANA));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.KIWI));
                break;

            case "Wizrock":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.PEA));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.CHERRY));
                break;

            case "Graveyard":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.MUSHROOM));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.PUMPKIN));
                break;

            case "DesertValley":
                fruitImage[0].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.YAM));
                fruitImage[1].overrideSprite = Resources.Load<Sprite>(CommonData.GetFruitImagePath(Common.FRUITS.GARLIC));
                break;

            // An unlisted stage keeps whatever sprites the images already had.
            default:
                break;
        }
                
    }

    /// <summary>
    /// Runs after every Update, so the counts show this frame's values; fruitCountText needs at
    /// least two entries.
    /// </summary>
    void LateUpdate()
    {
        switch (CommonData.GetStageCurrentName())
        {
            case "Melloween":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.APPLE).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.CARROT).ToString();
                break;

            case "Woodia":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.GRAPE).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.TOMATO).ToString();
                break;

            case "Bambaba":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.BANANA).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.KIWI).ToString();
                break;

            case "Wizrock":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.PEA).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.CHERRY).ToString();
                break;

            case "Graveyard":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.MUSHROOM).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.PUMPKIN).ToString();
                break;

            case "DesertValley":
                fruitCountText[0].text = CommonData.GetMapFruitCount(Common.FRUITS.YAM).ToString();
                fruitCountText[1].text = CommonData.GetMapFruitCount(Common.FRUITS.GARLIC).ToString();
                break;

            // An unlisted stage leaves the count texts unchanged.
            default:
                break;
        }
    }

}
