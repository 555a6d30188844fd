/*
 * Drives the plugin through the stub scene's terminal and checks the catalog: opening the shop
 * adds an item per resource at its rate and logs a missing prefab, buying uses the rate at that
 * moment, and a negative rate removes the item. The rates and the captured log are shared statics,
 * so values set by one test persist into the others.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Harmony's patches and the scene are process-wide: built once.
public class BuyResourcesTests
{
    private static readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Static fields initialize in order, so log exists before Start redirects output to it, and
    /// the scene exists before the lookup below.
    /// </summary>
    private static readonly TerminalInterpreter terminal = Start();
    private static readonly GameController game = UnityEngine.Object.FindObjectOfType<GameController>();

    private static TerminalInterpreter Start()
    {
        Console.SetOut(log);
        return Program.Start();
    }

    private static int? Price(string name)
    {
        // SingleOrDefault throws on a duplicate, so opening the shop twice also checks that an
        // item is added only once; null means the item is absent.
        return terminal.shopCatalog.items.SingleOrDefault(i => i.item.name == name)?.price;
    }

    [Fact]
    public void LoadingThePluginLogsIt()
    {
        Assert.Contains("BuyResourcesMod: Loaded", log.ToString());
    }

    [Fact]
    public void OpeningTheShopAddsEachResourceWithAPrefabOnceAtItsRate()
    {
        game.resourceRates[ResourceTypes.stone] = 3;
        game.resourceRates[ResourceTypes.gold] = 9;
        terminal.OpenShopCommand();
        terminal.OpenShopCommand();
        Assert.Equal(3, Price("hazard_cone"));
        Assert.Contains("Prefab for 'gold' not found", log.ToString());
    }

    [Fact]
    public void BuyingUsesTheCurrentRate()
    {
        game.resourceRates[ResourceTypes.copper] = 12;
        terminal.OpenShopCommand();
        game.resourceRates[ResourceTypes.copper] = 20;
        terminal.BuyItemCommand("copper_ingot");
        Assert.Equal(20, Price("copper_ingot"));
    }

    [Fact]
    public void ANegativeRateTakesTheItemOut()
    {
        game.resourceRates[ResourceTypes.steel] = 5;
        terminal.OpenShopCommand();
        game.resourceRates[ResourceTypes.steel] = -1;
        terminal.OpenShopCommand();
        Assert.Null(Price("steel_ingot"));
    }
}
