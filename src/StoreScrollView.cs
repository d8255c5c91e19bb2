/*
 * Fills store labels: RefreshProduct, run on Start, sets the heart row from localized keys and a
 * literal price, then copies the first five entries of Purchaser.ProductInfoList into productName,
 * productCount and productPrice, so each array and the list need at least five items. LateUpdate
 * hides every IAP button while Purchaser is not initialized, checking only the first button's
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScrollView : MonoBehaviour {

    public GameObject[] IAPButtons;
    public Text heartName;
    public Text heartCount;
    public Text heartPrice;
    public Text[] productName;
    public Text[] productCount;
    public Text[] productPrice;
    
    // Use this for initialization
    void Start () {
        RefreshProduct();
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    private void LateUpdate()
    {
        if(!Purchaser.Instance.IsInitialized() && IAPButtons[0].activeSelf == true) {            
            for(int i=0; i<IAPButtons.Length; i++) {
                IAPButtons[i].SetActive(false);
            }
        }
    }

    public void RefreshProduct() {
        heartName.text = CommonData.languageManager.GetTextValue("RefillHeart");
        heartCount.text = CommonData.languageManager.GetTextValue("Full");
        heartPrice.text = "50";
        for(int i=0; i<5; i++) {
            productName[i].text = Purchaser.ProductInfoList[i].GetProductLocalizedName();
            productCount[i].text = Purchaser.ProductInfoList[i].GetPotionCount().ToString();
            productPrice[i].text = Purchaser.ProductInfoList[i].GetProductLocalizedPrice();
        }
    }
}
