// Stands in for the maker's billing: keeps the registered products and answers each purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrivevioBilling
{
    public bool IsConnected { get; set; } = true;

    public List<object> Products { get; } = new List<object>();

    // Only a test sets this, to have purchases paid.
    public bool AnswerPaid;

    public event Action<string> OnPurchaseSucceeded;
    public event Action<string> OnPurchaseFailed;

    public void RegisterProduct(object product)
    {
        if (!Products.Contains(product)) Products.Add(product);
    }

    public void Purchase(string productId)
    {
        Debug.Log("Billing: purchase " + productId + (AnswerPaid ? " paid" : " unpaid"));
        Action<string> answer = AnswerPaid ? OnPurchaseSucceeded : OnPurchaseFailed;
        if (answer != null) answer(productId);
    }
}
