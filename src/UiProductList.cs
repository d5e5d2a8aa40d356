/*
 * Each time the list is enabled, every entry is made interactable only if billing reports a
 * connection; the state is not refreshed while the list stays enabled.
 */
using UnityEngine;





public class UiProductList : UiWidget
{
    [SerializeField] UiProductEntry[] entries;

    public UiProductEntry[] Entries
    {
        get { return entries; }
    }


    void OnEnable()
    {
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i].Interactable = GlobalBehaviour<PrivevioServices>.Instance.BillingRef.IsConnected;
        }
    }
}
