// Stand-in for the game's own classes that the mod patches and reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum ResourceTypes { stone, copper, steel, water, gold }

public class GameController : MonoBehaviour
{
    public Dictionary<ResourceTypes, int> resourceRates = new Dictionary<ResourceTypes, int>();
}

public class ShopItem : ScriptableObject
{
    public GameObject item;
    public int price;
}

public class ShopCatalog : ScriptableObject
{
    public ShopItem[] items = new ShopItem[0];
}

public class TerminalManager : MonoBehaviour
{
    private void Awake()
    {
    }
}

public class TerminalInterpreter : MonoBehaviour
{
    public ShopCatalog shopCatalog;

    public void OpenShopCommand()
    {
    }

    public void BuyItemCommand(string name)
    {
        ShopItem shopItem = shopCatalog.items.FirstOrDefault(i => i.item.name == name);
        Console.WriteLine(shopItem == null ? $"The shop has no {name}" : $"Bought {name} for {shopItem.price}");
    }
}
