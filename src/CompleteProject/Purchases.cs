/*
 * Connects the game's shop to Unity IAP. It registers nineteen non-consumable product IDs, starts
 * store initialization from Start, and receives the store's answers through the IStoreListener
 * callbacks on this same instance. Once OnInitialized has stored the controller and extension
 * provider in static fields, GetPrices copies localized prices into GameManager price fields.
 * After that, buttons can call PurchaseItem, which maps
 * GameManager.currentItemIdentifierSelectedForPurchase to a product ID and starts a purchase. The
 * store replies asynchronously through ProcessPurchase or OnPurchaseFailed, and ProcessPurchase
 * records ownership in PlayerPrefs keys and updates the shop UI and other managers on first
 * ownership. Restores on Apple platforms return through that same ProcessPurchase path, so
 * granting logic lives in one place.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace CompleteProject
{
    /// <summary>
    /// The instance must sit on an active scene object so Unity calls Start. Start passes this
    /// object to UnityPurchasing.Initialize, which makes it the receiver of every initialization,
    /// purchase and failure callback for the products registered here.
    /// </summary>
    public class Purchases : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static, so the store connection is shared by every Purchases instance and outlives any
        /// single component. It is null until OnInitialized runs, which is exactly what Start and
        /// IsInitialized test before doing any store work.
        /// </summary>
        private static IStoreController m_StoreController;
        /// <summary>
        /// Assigned together with m_StoreController in OnInitialized; IsInitialized needs both
        /// non-null. RestorePurchases pulls the Apple-specific extension from this provider.
        /// </summary>
        private static IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// Product IDs as registered with the store; each must match its store listing exactly.
        /// ProcessPurchase compares them ordinally (case-sensitive), and InitializePurchasing,
        /// PurchaseItem and GetPrices all read these same fields. They are public static and
        /// writable, so changing one before InitializePurchasing runs changes what gets registered
        /// and bought.
        /// </summary>
        public static string secondWeaponSlotPurchaseString = "slingshotsecondweapon";
        public static string thirdWeaponSlotPurchaseString = "slingshotthirdweapon";
        public static string fourthWeaponSlotPurchaseString = "slingshotfourthweapon";

        /// <summary>
        /// The accessory slot products are handled like the weapon slots, but their first-time
        /// grant refreshes the accessory UI instead of the arsenal buttons.
        /// </summary>
        public static string secondAccessorySlotPurchaseString = "slingshotsecondaccessory";
        public static string thirdAccessorySlotPurchaseString = "slingshotthirdaccessory";
        public static string fourthAccessorySlotPurchaseString = "slingshotfourthaccessory";

        /// <summary>
        /// These three products grant gameplay effects; piggy bank, safety shirt and FitJorg each
        /// switch on a matching PlayerPrefs flag when first bought.
        /// </summary>
        public static string piggyBankPurchaseString = "slingshotpiggybank";
        public static string safetyShirtPurchaseString = "slingshotsafetystring";
        public static string fitJorgPurchaseString = "slingshotfitjorg";

        /// <summary>
        /// Ten XP tree products, each bought and recorded separately under its own
        /// hasPurchasedXpTreeN key. GetPrices reads only the first one's price, so a single
        /// GameManager price field stands for all ten.
        /// </summary>
        public static string xpTree1PurchaseString = "slingshotxpone";
        public static string xpTree2PurchaseString = "slingshotxptwo";
        public static string xpTree3PurchaseString = "slingshotxpthree";
        public static string xpTree4PurchaseString = "slingshotxpfour";
        public static string xpTree5PurchaseString = "slingshotxpfive";
        public static string xpTree6PurchaseString = "slingshotxpsix";
        public static string xpTree7PurchaseString = "slingshotxpseven";
        public static string xpTree8PurchaseString = "slingshotxpeight";
        public static string xpTree9PurchaseString= "slingshotxpnine";
        public static string xpTree10PurchaseString = "slingshotxpten";

        /// <summary>
        /// gets prices of items from store, can't always get call it on console to see if it works
        /// </summary>
        public void GetPrices()
        {
            // Each block fills a cached price only while it is below 0.1, which treats such values
            // as unset. For example, a field still at 0 gets the product's localizedPrice (a
            // decimal such as 0.99, cast to 0.99f); once it holds 0.99, later calls skip it. This
            // needs m_StoreController to be assigned, which holds when OnInitialized calls this
            // method.
            if (GameManager.secondWeaponSlotPriceFloat < 0.1)
            {
                GameManager.secondWeaponSlotPriceFloat = (float)m_StoreController.products.WithID(secondWeaponSlotPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.thirdWeaponSlotPriceFloat < 0.1)
            {
                GameManager.thirdWeaponSlotPriceFloat = (float)m_StoreController.products.WithID(thirdWeaponSlotPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.fourthWeaponSlotPriceFloat < 0.1)
            {
                GameManager.fourthWeaponSlotPriceFloat = (float)m_StoreController.products.WithID(fourthWeaponSlotPurchaseString).metadata.localizedPrice;
            }

            // The accessory slot prices are filled by the same threshold rule as the weapon slots,
            // one product per GameManager field.
            if (GameManager.secondAccessorySlotPriceFloat < 0.1)
            {
                GameManager.secondAccessorySlotPriceFloat = (float)m_StoreController.products.WithID(secondAccessorySlotPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.thirdAccessorySlotPriceFloat < 0.1)
            {
                GameManager.thirdAccessorySlotPriceFloat = (float)m_StoreController.products.WithID(thirdAccessorySlotPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.fourthAccessorySlotPriceFloat < 0.1)
            {
                GameManager.fourthAccessorySlotPriceFloat = (float)m_StoreController.products.WithID(fourthAccessorySlotPurchaseString).metadata.localizedPrice;
            }

            // A product whose localized price is itself below 0.1 would be fetched again on every
            // call, because the stored value never passes the threshold.
            if (GameManager.piggyBankPriceFloat < 0.1)
            {
                GameManager.piggyBankPriceFloat = (float)m_StoreController.products.WithID(piggyBankPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.safetyShirtPriceFloat < 0.1)
            {
                GameManager.safetyShirtPriceFloat = (float)m_StoreController.products.WithID(safetyShirtPurchaseString).metadata.localizedPrice;
            }

            if (GameManager.fitJorgPriceFloat < 0.1)
            {
                GameManager.fitJorgPriceFloat = (float)m_StoreController.products.WithID(fitJorgPurchaseString).metadata.localizedPrice;
            }

            // All ten XP tree products share this one field, and it is filled from the first XP
            // tree product's price only.
            if (GameManager.xpTreePriceFloat < 0.1)
            {
                GameManager.xpTreePriceFloat = (float)m_StoreController.products.WithID(xpTree1PurchaseString).metadata.localizedPrice;
            }
        }



        /// <summary>
        /// purchasing starts here
        /// </summary>
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        /// <summary>
        /// attatch to buttons
        /// </summary>
        public void PurchaseItem()
        {
            // These are independent ifs rather than else-ifs, but the identifiers are distinct, so
            // at most one branch matches. An identifier not listed here, or null, matches nothing
            // and the method silently does nothing. The identifier must already be set in
            // GameManager when the button calls this, because the method reads it at click time.
            if (GameManager.currentItemIdentifierSelectedForPurchase == "SecondWeaponSlot")
            {
                BuyProductID(secondWeaponSlotPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "ThirdWeaponSlot")
            {
                BuyProductID(thirdWeaponSlotPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "FourthWeaponSlot")
            {
                BuyProductID(fourthWeaponSlotPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "SecondAccessorySlot")
            {
                BuyProductID(secondAccessorySlotPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "ThirdAccessorySlot")
            {
                BuyProductID(thirdAccessorySlotPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "FourthAccessorySlot")
            {
                BuyProductID(fourthAccessorySlotPurchaseString);
            }

            // The identifiers compared here are plain string literals, separate from the product
            // ID fields, so renaming a product ID does not require changing them.
            if (GameManager.currentItemIdentifierSelectedForPurchase == "PiggyBank")
            {
                BuyProductID(piggyBankPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "SafetyShirt")
            {
                BuyProductID(safetyShirtPurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "FitJorg")
            {
                BuyProductID(fitJorgPurchaseString);
            }

            // Each of the ten XP tree identifiers maps to its own product, even though GetPrices
            // supplies them a single shared price.
            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree1")
            {
                BuyProductID(xpTree1PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree2")
            {
                BuyProductID(xpTree2PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree3")
            {
                BuyProductID(xpTree3PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree4")
            {
                BuyProductID(xpTree4PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree5")
            {
                BuyProductID(xpTree5PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree6")
            {
                BuyProductID(xpTree6PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree7")
            {
                BuyProductID(xpTree7PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree8")
            {
                BuyProductID(xpTree8PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree9")
            {
                BuyProductID(xpTree9PurchaseString);
            }

            if (GameManager.currentItemIdentifierSelectedForPurchase == "XpTree10")
            {
                BuyProductID(xpTree10PurchaseString);
            }
        }

        /// <summary>
        /// Builds the product catalogue and hands this instance to Unity IAP as its listener. It
        /// returns early once connected, so repeated calls do not start a second initialization.
        /// </summary>
        public void InitializePurchasing() 
        {
            if (IsInitialized())
            {
                return;
            }

            // StandardPurchasingModule selects the store implementation for the platform the game
            // is running on.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Every product is registered as NonConsumable, so the store keeps ownership and can
            // deliver it again on restore. A product ID missing from this list cannot be found by
            // WithID later, and BuyProductID would then log a failure instead of buying.
            builder.AddProduct(secondWeaponSlotPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(thirdWeaponSlotPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(fourthWeaponSlotPurchaseString, ProductType.NonConsumable);

            builder.AddProduct(secondAccessorySlotPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(thirdAccessorySlotPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(fourthAccessorySlotPurchaseString, ProductType.NonConsumable);

            builder.AddProduct(piggyBankPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(safetyShirtPurchaseString, ProductType.NonConsumable);
            builder.AddProduct(fitJorgPurchaseString, ProductType.NonConsumable);

            builder.AddProduct(xpTree1PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree2PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree3PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree4PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree5PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree6PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree7PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree8PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree9PurchaseString, ProductType.NonConsumable);
            builder.AddProduct(xpTree10PurchaseString, ProductType.NonConsumable);


            // This call is asynchronous and returns before the store is ready; the result arrives
            // later through OnInitialized or OnInitializeFailed. Until then, BuyProductID and
            // RestorePurchases log "Not initialized" and do nothing.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Both references are assigned only in OnInitialized, so true means that callback has
        /// already run.
        /// </summary>
        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// This is the only place purchases are started, reached from PurchaseItem. It never grants
        /// anything itself; ownership is recorded only when the store calls ProcessPurchase.
        /// </summary>
        private void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // Reaching this log means the request went to the store, not that the player
                    // paid.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // This path is also taken when the store reports the product as unavailable on
                    // this device. The player sees nothing beyond this log, and no callback
                    // follows.
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        /// <summary>
        /// Only Apple platforms get an explicit restore here; on other platforms this method only
        /// logs. Restored items arrive through ProcessPurchase, where the HasKey checks keep items
        /// already recorded on this device from replaying their first-time effects.
        /// </summary>
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                // Returning here keeps GetExtension from being called on a null provider.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// call this from setting's windows' restore button
        /// </summary>
        public void ClickRestoreFromSettings()
        {
            // This is a thin wrapper so the settings window has its own button handler; its
            // behaviour is exactly that of RestorePurchases.
            RestorePurchases();
        }

        /// <summary>
        /// called when purchasing has been initialized
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Order matters here: both static fields must be assigned before GetPrices runs,
            // because it reads products through m_StoreController.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // prices of weapons come from store - the grab prices call 
            GetPrices();
        }

        /// <summary>
        /// This only logs. The static fields stay null, so IsInitialized stays false and purchases
        /// and restores keep failing until InitializePurchasing is called again and succeeds. Start
        /// only attempts it when a Purchases component starts.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// this is where the purchase logic is ... sets the player prefs for the bought item, turns the ads off
        /// and updates the store screen
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Each branch follows one pattern keyed on a hasPurchased PlayerPrefs key. The
            // first-time block runs only while that key does not exist: it grants the item and, if
            // the purchase screen is open, plays a sound, shows a thanks pop-up, closes the screen
            // and refreshes the IAP store. The key is written again after the block, so a repeat
            // delivery, such as a restore, rewrites flags and skips the effects and UI.
            if (String.Equals(args.purchasedProduct.definition.id, secondWeaponSlotPurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // This flag is written on every delivery of this product, including repeats.
                PlayerPrefs.SetInt("PurchasedSomething", 1);

                // HasKey decides first-time handling, not the stored value. Any saved value under
                // this key, even 0, counts as already owned and skips the block.
                if (!PlayerPrefs.HasKey("hasPurchasedSecondWeaponSlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedSecondWeaponSlot", 1);

                    // UI feedback happens only when the purchase screen is actually showing. A
                    // restore that arrives with the screen closed updates state without sound or
                    // pop-up.
                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);
                        // The IAP store is refreshed after the ownership key has been written
                        // above.
                        WeaponManager.instance.UpdateIapStore();
                    }
                    // Each first-time purchase in this branch sets AdsOn to 0, outside the
                    // purchase-screen check.
                    PlayerPrefs.SetInt("AdsOn", 0);

                    // Weapon slot branches refresh the arsenal buttons on a first-time grant
                    // whether or not the purchase screen was open.
                    WeaponManager.instance.UpdateArsenalButtonAvailability(false, false);
                }

                // This repeats the write from the first-time block, so the key exists on every
                // path through the branch.
                PlayerPrefs.SetInt("hasPurchasedSecondWeaponSlot", 1);

            }
            else if (String.Equals(args.purchasedProduct.definition.id, thirdWeaponSlotPurchaseString, StringComparison.Ordinal))
            {
                // The third weapon slot follows the same pattern as the second, keyed on
                // hasPurchasedThirdWeaponSlot.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));


                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedThirdWeaponSlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedThirdWeaponSlot", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                    WeaponManager.instance.UpdateArsenalButtonAvailability(false, false);
                }


                PlayerPrefs.SetInt("hasPurchasedThirdWeaponSlot", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, fourthWeaponSlotPurchaseString, StringComparison.Ordinal))
            {
                // The fourth weapon slot follows the same pattern, keyed on
                // hasPurchasedFourthWeaponSlot.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedFourthWeaponSlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedFourthWeaponSlot", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                    WeaponManager.instance.UpdateArsenalButtonAvailability(false, false);
                }

                PlayerPrefs.SetInt("hasPurchasedFourthWeaponSlot", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, secondAccessorySlotPurchaseString, StringComparison.Ordinal))
            {
                // Accessory slot branches keep the same first-time pattern, but refresh the
                // accessory UI instead of the arsenal buttons.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedSecondAccessorySlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedSecondAccessorySlot", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                    // This runs outside the purchase-screen check, so it also runs on a first-time
                    // grant that arrives while the screen is closed.
                    WeaponManager.instance.UpdateAccessoryUi();
                }

                PlayerPrefs.SetInt("hasPurchasedSecondAccessorySlot", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, thirdAccessorySlotPurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedThirdAccessorySlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedThirdAccessorySlot", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                    WeaponManager.instance.UpdateAccessoryUi();
                }

                PlayerPrefs.SetInt("hasPurchasedThirdAccessorySlot", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, fourthAccessorySlotPurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedFourthAccessorySlot"))
                {
                    PlayerPrefs.SetInt("hasPurchasedFourthAccessorySlot", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                    WeaponManager.instance.UpdateAccessoryUi();
                    PlayerPrefs.SetInt("AdsOn", 0);

                }

                PlayerPrefs.SetInt("hasPurchasedFourthAccessorySlot", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, piggyBankPurchaseString, StringComparison.Ordinal))
            {
                // The piggy bank grants a game effect directly in addition to the ownership key.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedPiggyBank"))
                {
                    // The effect is turned on and the double-coins indicator is shown before the
                    // purchase-screen check, so the indicator appears on the first grant whether
                    // or not the screen is open. A repeat delivery does not touch PiggyBankOn or
                    // the indicator.
                    PlayerPrefs.SetInt("PiggyBankOn", 1);
                    GameManager.instance.doubleCoinsIndicator.SetActive(true);

                    PlayerPrefs.SetInt("hasPurchasedPiggyBank", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                }
                PlayerPrefs.SetInt("hasPurchasedPiggyBank", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, safetyShirtPurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedSafetyShirt"))
                {
                    PlayerPrefs.SetInt("hasPurchasedSafetyShirt", 1);
                    // The safety shirt is switched on as well as marked owned on the first grant.
                    // Later deliveries leave SafetyShirtOn as it is, so a restore does not reset
                    // it.
                    PlayerPrefs.SetInt("SafetyShirtOn", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                }
                PlayerPrefs.SetInt("hasPurchasedSafetyShirt", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, fitJorgPurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedFitJorg"))
                {
                    PlayerPrefs.SetInt("hasPurchasedFitJorg", 1);
                    // FitJorgOn is set only on the first grant, the same way SafetyShirtOn is
                    // handled above; repeat deliveries only rewrite hasPurchasedFitJorg.
                    PlayerPrefs.SetInt("FitJorgOn", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);

                }
                PlayerPrefs.SetInt("hasPurchasedFitJorg", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree1PurchaseString, StringComparison.Ordinal))
            {
                // XP tree 1 follows the full pattern, including PurchasedSomething and AdsOn.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                PlayerPrefs.SetInt("PurchasedSomething", 1);

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree1"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree1", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                    PlayerPrefs.SetInt("AdsOn", 0);
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree1", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree2PurchaseString, StringComparison.Ordinal))
            {
                // The XP tree 2 to 10 branches write only their own hasPurchased key and give the
                // screen feedback. They leave PurchasedSomething and AdsOn unchanged.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree2"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree2", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree2", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree3PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree3"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree3", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree3", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree4PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree4"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree4", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree4", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree5PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree5"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree5", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree5", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree6PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree6"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree6", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree6", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree7PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree7"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree7", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree7", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree8PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree8"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree8", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree8", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree9PurchaseString, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree9"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree9", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree9", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, xpTree10PurchaseString, StringComparison.Ordinal))
            {
                // The last XP tree branch follows the same pattern as trees 2 to 9, keyed on
                // hasPurchasedXpTree10.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (!PlayerPrefs.HasKey("hasPurchasedXpTree10"))
                {
                    PlayerPrefs.SetInt("hasPurchasedXpTree10", 1);

                    if (GameManager.instance.purchaseScreen.activeInHierarchy)
                    {
                        SoundManager.instance.UpgradeSound();
                        GameManager.instance.ShowPopUpMessage("thanks", false);
                        GameManager.instance.purchaseScreen.SetActive(false);

                        WeaponManager.instance.UpdateIapStore();
                    }
                }
                PlayerPrefs.SetInt("hasPurchasedXpTree10", 1);
            }
            else
            {
                // Unknown IDs are only logged, but execution still reaches the Complete return
                // below, so the store treats the transaction as finished and will not deliver it
                // again. Every recognized ID also returns Complete, whether or not it was a
                // first-time grant.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // This only logs, and it uses the store-specific ID rather than the product ID used
            // elsewhere. No PlayerPrefs or UI change happens, so the purchase screen stays as it
            // was.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }

}
