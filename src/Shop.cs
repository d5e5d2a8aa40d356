using System;

/// <summary>
/// The spell shop screen (ScrShop of both screen stacks).
/// </summary>
public class Shop : ScreenMenuBase
{
    /// <summary>
    /// Opens the screen that sells gold on the stack of the loaded scene.
    /// </summary>
    public static void NotEnoughGold()
    {
        throw new NotImplementedException();
    }
}
