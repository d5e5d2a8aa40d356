// Stands in for the maker's services object in the scene: game services sign-in and billing.
using UnityEngine;

public class PrivevioServices : MonoBehaviour
{
    public PrivevioGameServices GameServicesRef { get; } = new PrivevioGameServices();

    public PrivevioBilling BillingRef { get; } = new PrivevioBilling();

    // Signs in at start unless the player turned the services off.
    void Start()
    {
        if (!PrivevioGameServices.Disabled) GameServicesRef.Connect();
    }
}
