/*
 * Checks FastAction: a delegate added twice is still called once, calls follow add order, and
 * after Remove a second Call reaches only b.
 */
using System.Collections.Generic;
using TMPro;
using Xunit;

public class FastActionTests
{
    [Fact]
    public void CallsEachDelegateOnceInAddOrderAndForgetsRemovedOnes()
    {
        var calls = new List<string>();
        System.Action a = () => calls.Add("a");
        System.Action b = () => calls.Add("b");
        var action = new FastAction();
        action.Add(a);
        action.Add(b);
        action.Add(a);
        action.Call();
        action.Remove(a);
        action.Call();
        Assert.Equal(new[] { "a", "b", "b" }, calls);
    }
}
