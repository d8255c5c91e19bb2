using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Single store listener. It registers every listed product as a consumable and credits potions
/// when a purchase completes.
/// </summary>
public class Purchaser : IStoreListener
{
	// 구입 관련 구조체
	public struct ProductInfo
	{
		private string productId;
		private int potionCount;
		private string productLocalizedName;
		private string productLocalizedPrice;
		
		/// <summary>
		/// ProductInfo is a struct. Setters must be called on the array element itself, or only a
		/// copy changes.
		/// </summary>
		public ProductInfo(string productId, int potionCount, string productLocalizedName, string productLocalizedPrice)
		{
			this.productId = productId;
			this.potionCount = potionCount;
			this.productLocalizedName = productLocalizedName;
			this.productLocalizedPrice = productLocalizedPrice;
		}
		
		public string GetProductId() { return productId; }
		public int GetPotionCount() { return potionCount; }
		
		public string GetProductLocalizedName() { return productLocalizedName; }
		public void SetProductLocalizedName(string theProductLocalizedName) { productLocalizedName = theProductLocalizedName; }
		
		public string GetProductLocalizedPrice() { return productLocalizedPrice; }
		public void SetProductLocalizedPrice(string theProductLocalizedPrice) { productLocalizedPrice = theProductLocalizedPrice; }
	}
	
	// 구입 관련 변수
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	// m_StoreController-상점인터페이스, m_StoreExtensionProvider-거래정보획득
	
	// 구입 목록
	public static ProductInfo[] ProductInfoList = new ProductInfo[] 
	{
		new ProductInfo("com.cyvovio.rainyspell.potion200", 200, string.Empty, string.Empty),
		new ProductInfo("com.cyvovio.rainyspell.potion520", 520, string.Empty, string.Empty),
		new ProductInfo("com.cyvovio.rainyspell.potion1100", 1100, string.Empty, string.Empty),
		new ProductInfo("com.cyvovio.rainyspell.potion6000", 6000, string.Empty, string.Empty),
		new ProductInfo("com.cyvovio.rainyspell.potion13000", 13000, string.Empty, string.Empty)
	};

	
	// 초기화 ========================================
	
	private Purchaser() {} //우리 코드 외부에서 이 클래스를 새로 생성하지 못하도록 "private"로 믿양,
	private static Purchaser instance = null;
	
	public static Purchaser Instance {
	get {
		// The instance is created on first access and shared afterward.
		if (instance == null) { instance = new Purchaser(); }
		return instance; //우리 셋 인벤토리가 생성되있지 않으면 찍어낸다.
	}
	}
	
	
	/// <summary>
	/// Does nothing once both store handles are set.
	/// </summary>
	public void Initialize()
	{
		// 상점이 초기화 됐으면 아무것도 하지 않음
		if (IsInitialized()) { return; }
		
		// 구업 아이템 등록 매인 메서드 제품등록 진행
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Every listed id is registered as a consumable, so each must exist in the store catalog
		// under the same id.
		for(int i=0; i<ProductInfoList.Length; i++)
		{
			builder.AddProduct(ProductInfoList[i].GetProductId(), ProductType.Consumable);
			// 구입 아이템 등록: id 소모품
		};
		// Asynchronous. The result arrives later through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
		// 구입 상점이 instance 내에 있기 전에, UnityPurchasing.Initialize() 은 이 Purchaser의 
		// 인스턴스를 편입시킨 것이다.
	}
	
	
	public bool IsInitialized()
	{
		// 상점에 대한 제어와 제공기능이 초기화 됐는지 아닌지를 알려준다.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	

	// 구입 ========================================
	
	public void BuyProductID(string productId)
	{
		// Buying needs an initialized store, a stage of zero or above, and potions not full. Every
		// refusal clears the three popup flags.
		if (IsInitialized() && CommonData.saveData.stage > -1 && CommonData.CheckFullPotion() == false)
		{
			// Store Controller 에 의거, 구입 아이템을 만들어 낸다. 
			Product product = m_StoreController.products.WithID(productId); 
			// 코드에서 id를 다음에 주어진  Store-specific identifier와 비교하여 상품을 구한다.
			
			// Product 정규식 체크=주어진 id로 Catalog 에서 product를 얻을수 있고, 그 product가 구매가능이면;
			if (product != null && product.availableToPurchase)  // available to be purchased
			{
				// InitiatePurchase returns at once. The outcome comes through ProcessPurchase or
				// OnPurchaseFailed.
				Debug.Log("Purchasing product asychronously: " + product.definition.id);
				
				// 소모품 처리  비동기 프로세스. 금액은 Guard 현재  
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				CommonData.purchaserIsShow = false;
				CommonData.unitPositionIs = false;
				CommonData.popupPanel = false;
			}
		}
		// 초기화 실패 시;	
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
			CommonData.purchaserIsShow = false;
			CommonData.unitPositionIs = false;
			CommonData.popupPanel = false;
		}
	}
	
	
	
	// IStoreListener ========================================
	
	// 제품 구입 상점 상호작용 및 정보전달 ( 초기화 created 성공시)
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// 상점이 다른 시도를 위해 cotroller 를 사용할 수 있어야만 된다.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		
		for(int i=0; i<ProductInfoList.Length; i++)
		{
			// Assumes every listed id came back from the store. A null product here throws before
			// the names are filled.
			ProductMetadata productMetadata = m_StoreController.products.WithID(ProductInfoList[i].GetProductId()).metadata;
			// Writes through the array index so the struct element itself takes the localized name
			// and price.
			ProductInfoList[i].SetProductLocalizedName(productMetadata.localizedTitle);
			ProductInfoList[i].SetProductLocalizedPrice(productMetadata.localizedPriceString);
		}
	}
	
	// 제품 구입 상점 상호작용 및 정보전달 ( 초기화 created 실패시)
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	// 제품 구입 ========================================
	
	// 1. 초기화 ==> 2. 구입 ==> 3. 구입성공
	
	// 소모품 아이템 구매에 성공시 
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// 소모품 아이템 핸들러로 부터 성공한 아이템 종류를 식별 및 리턴하여, 처리한다.
		bool _isMatched = false;
		for(int i=0; i<ProductInfoList.Length; i++)
		{
			// Exact ordinal match. The break makes sure a purchase credits potions at most once.
			if(String.Equals(args.purchasedProduct.definition.id, ProductInfoList[i].GetProductId(), StringComparison.Ordinal))
			{
				// System.String.Equals(문자열) 문자열이 이 문자열 개체와 같은지 여부를 결정합니다
				Debug.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);
				
				// 약물이 추가
				CommonData.BuyPotion(ProductInfoList[i].GetPotionCount());
				_isMatched = true; 
				break;
			}
		}
		
		// An unknown id is still completed below, so the transaction finishes with no potions
		// credited.
		if(_isMatched == false)
		{
			Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + args.purchasedProduct.definition.id);
		}
		
		CommonData.purchaserIsShow = false;
		CommonData.unitPositionIs = false;
		CommonData.popupPanel = false;

		// Complete tells Unity IAP the purchase is fully handled. Pending would have it delivered
		// again later.
		return PurchaseProcessingResult.Complete;
		// 소모품이 구입처리(PurchaseProcessingResult.Complete) 시  그렇지 않으면 구문이 회수된다. (Pending)
	}
	
	// 구매에 실패시
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A failure clears the same three flags as every other exit path.
		CommonData.purchaserIsShow = false;
		CommonData.unitPositionIs = false;
		CommonData.popupPanel = false;
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason));
	}
}
