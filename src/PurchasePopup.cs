/*
 * Popup that offers one StoreItem for purchase. Show stores the item, shows only the icon bound to
 * its itemId, sets the label and free marker, and enables the purchase button once the store's
 * product list is ready, loading the list first if needed. Store events drive the rest: a ready
 * list enables the button, a failed load shows the fail marker, and a successful purchase hides
 * the popup. OnDisable removes all three handlers.
 */
using UnityEngine;

public class PurchasePopup : MenuPanel
{
    [System.Serializable]
    public class ProductIconBinding
    {
        [SerializeField]
        public StoreItem item;
        [SerializeField]
        public GameObject icon;
    }

    private StoreItem item;

    public GameObject productListProgress;
    public GameObject productListFail;
    public UIButton purchaseButton;
    public UILabel productLabel;
    public GameObject freeMarker;

    public ProductIconBinding[] iconBinding;

    void Awake()
    {
        // при нажатии кнопки покупки - покупаем продукт
        purchaseButton.onClick.Add(new EventDelegate(OnPurchaseItem));
    }

    public void Show(StoreItem itemToPurchase)
    {
        item = itemToPurchase;

        GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;

        // если продукты еще не загружены, включаем прогресс работы с сервером
        if (!GameRoot.Store.productListReady)
        {
            GameRoot.Store.onProductListReady += HandleonProductListReady;
            GameRoot.Store.onProductListFailed += HandleonProductListFailed;

            purchaseButton.isEnabled = false;
            productListProgress.SetActive(true);

            // загружаем список продуктов с сервера
            GameRoot.Store.LoadProductList();
        }
        // если продукты загружены - активируем кнопку покупки
        else
        {
            purchaseButton.isEnabled = true;
        }

        productLabel.text = item.label;

        foreach (ProductIconBinding w in iconBinding)
        {
            // Icons are matched by itemId rather than by reference. Every binding whose item
            // shares the id is shown, and all others are hidden.
            if (w.item.itemId == itemToPurchase.itemId)
            {
                w.icon.SetActive(true);
            }
            else
            {
                w.icon.SetActive(false);
            }
        }

        productListFail.SetActive(false);
        productListProgress.SetActive(false);

        freeMarker.SetActive(item.isVirtual);

        base.Show();
    }

    #region events handle

    void HandleonProductListFailed()
    {
        productListProgress.SetActive(false);
        productListFail.SetActive(true);
    }

    void HandleonProductListReady()
    {
        purchaseButton.isEnabled = true;
    }

    /// <summary>
    /// Any successful purchase hides the popup; the product id is not compared with the shown item.
    /// </summary>
    void HandleonPurchaseSuccessful(string productId)
    {
        // скрываем
        Hide();
    }

    #endregion

    void OnPurchaseItem()
    {
        // пробуем купить товар
        GameRoot.Store.Purchase(item);
    }

    void OnDisable()
    {
        GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
        GameRoot.Store.onProductListReady -= HandleonProductListReady;
        GameRoot.Store.onProductListFailed -= HandleonProductListFailed;
    }
}
