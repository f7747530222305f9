/*
 * Checks GameManager.GetiPhoneType on three screen sizes. The assembly attribute runs every test
 * one at a time, since tests change shared static Host state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    [Fact]
    public void GetiPhoneTypeReducesTheScreenToARatio()
    {
        // 1024×768 divided by their common divisor 256 is 4:3, and 1280×800 divided by 160 is 8:5,
        // matching the expected names.
        Host.SetScreen(1024, 768);
        Assert.Equal("Ratio_4_3", GameManager.GetiPhoneType());
        Host.SetScreen(1280, 800);
        Assert.Equal("Ratio_8_5", GameManager.GetiPhoneType());
        Host.SetScreen(1136, 640);
        Assert.Equal("iPad", GameManager.GetiPhoneType());
    }
}
