// Stands in for the maker's game services (sign-in and achievements).
using System;
using UnityEngine;

public class PrivevioGameServices
{
    // The player's choice to keep the services off.
    public static bool Disabled;

    public bool IsConnected { get; private set; }

    public event Action<bool> OnConnectedChanged;

    public void Connect()
    {
        SetConnected(true);
    }

    public void Disconnect()
    {
        SetConnected(false);
    }

    public void ShowAchievements()
    {
        Debug.Log("GameServices: achievements shown");
    }

    void SetConnected(bool connected)
    {
        if (IsConnected == connected) return;
        IsConnected = connected;
        if (OnConnectedChanged != null) OnConnectedChanged(connected);
    }
}
