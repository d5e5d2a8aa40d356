/*
 * Window content with no bindings, using the empty Bind and Unbind of its base.
 */
using UnityEngine;

public class UiWindowContent : UiWindowPrefab
{
}
