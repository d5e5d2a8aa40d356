/*
 * Empty MonoBehaviour base shared by the shop slot and window components.
 */
using UnityEngine;

public class UiWidget : MonoBehaviour
{
}
