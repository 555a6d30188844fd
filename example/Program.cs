// Does the host's part: loads the plugin, builds the scene, runs terminal lines from standard input.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each constructor registers its object in the stub's object list, which is where later
    /// FindObjectOfType and FindObjectsOfTypeAll lookups search.
    /// </summary>
    public static TerminalInterpreter Start()
    {
        new BuyResourcesPlugin();
        foreach (string name in new[] { "hazard_cone", "copper_ingot", "steel_ingot", "water_pouch" })
        {
            new GameObject(name);
        }
        new GameController();
        new TerminalManager();
        // The catalog starts empty, so the shop lists only items added after this.
        return new TerminalInterpreter { shopCatalog = new ShopCatalog() };
    }

    public static void Main()
    {
        TerminalInterpreter terminal = Start();
        GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line == "shop")
            {
                terminal.OpenShopCommand();
                foreach (ShopItem item in terminal.shopCatalog.items)
                {
                    Console.WriteLine($"{item.item.name} {item.price}");
                }
            }
            else if (line.StartsWith("buy "))
            {
                // The rest after "buy " is the item name, as in buy copper_ingot.
                terminal.BuyItemCommand(line.Substring(4));
            }
            else if (line.Contains('='))
            {
                string[] rate = line.Split('=');
                // A line such as copper=12 sets copper's rate to 12; an unknown resource name or a
                // non-number throws out of the loop.
                game.resourceRates[Enum.Parse<ResourceTypes>(rate[0])] = int.Parse(rate[1]);
            }
        }
    }
}
