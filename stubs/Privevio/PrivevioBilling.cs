// Stands in for the maker's billing: keeps the registered products and answers each purchase unpaid.
using System.Collections.Generic;
using UnityEngine;

public class PrivevioBilling
{
    public bool IsConnected { get; } = true;

    private List<object> Products { get; } = new List<object>();

    public void RegisterProduct(object product)
    {
        if (!Products.Contains(product)) Products.Add(product);
    }

    public void Purchase(string productId)
    {
        Debug.Log("Billing: purchase " + productId + " unpaid");
    }
}
