/*
 * Shop entry for one gold product. On Start it registers the product with the billing service and
 * fills the icon, the gold amount and the dollar price. While enabled, clicking the button asks
 * billing to purchase the product by its Id. Interactable exposes the button's state so the list
 * can set it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;




public class UiProductEntry : UiWidget
{
    [SerializeField] GoldProductData product;
    [SerializeField] Button buttonRef;

    [SerializeField] TextMeshProUGUI labelCoins;
    [SerializeField] TextMeshProUGUI labelDollars;
    [SerializeField] Image iconRef;


    static readonly string FormatDollars = "${0}";
    /// <summary>
    /// The gold label is GoldOverlay's format with a plus sign in front.
    /// </summary>
    static readonly string FormatGold = "+" + GoldOverlay.Format;


    public bool Interactable
    {
        get
        {
            return buttonRef.interactable;
        }
        set
        {
            buttonRef.interactable = value;
        }
    }

    void Start()
    {
        GlobalBehaviour<PrivevioServices>.Instance.BillingRef.RegisterProduct(product);

        iconRef.sprite = product.Icon;
        labelCoins.text = string.Format(FormatGold, product.Gold);
        labelDollars.text = string.Format(FormatDollars, product.Dollars);
    }

    /// <summary>
    /// The listener exists only while the entry is enabled, so a disabled entry never starts a
    /// purchase.
    /// </summary>
    void OnEnable()
    {
        buttonRef.onClick.AddListener(Button_OnClicked);
    }
    void OnDisable()
    {
        buttonRef.onClick.RemoveListener(Button_OnClicked);
    }

    void Button_OnClicked()
    {
        GlobalBehaviour<PrivevioServices>.Instance.BillingRef.Purchase(product.Id);
    }
}
