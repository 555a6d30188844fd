/*
 * Adds purchasable resource items to the terminal shop through Harmony patches. After the terminal
 * manager's Awake, it caches the game controller and four prefabs found by name. When the shop
 * command opens, or before a buy command runs, each entry in the controller's resource rates is
 * mapped to one of those prefabs and put in the shop catalog with the rate as its price. That
 * replaces any earlier entry for the same prefab. State is shared through static fields, so
 * refreshing does nothing until the terminal manager's Awake has set the controller.
 */
using BepInEx;
using HarmonyLib;
using System.Linq;
using System;
using UnityEngine;

[BepInPlugin("com.privinix.buyres", "Buy Resources", "1.0.0")]
public class BuyResourcesPlugin : BaseUnityPlugin
{
    private void Awake()
    {
        // PatchAll applies every [HarmonyPatch] class in this assembly, which includes both patch
        // classes below.
        new Harmony("com.privinix.buyres").PatchAll();
        Logger.LogInfo("BuyResourcesMod: Loaded and Harmony-Patches active");
    }
}

[HarmonyPatch]
public static class TerminalManagerAwakePatch
{
    public static GameController gameController;
    public static GameObject[] itemsToAdd;

    [HarmonyPatch(typeof(TerminalManager), "Awake")]
    [HarmonyPostfix]
    public static void AfterAwake(TerminalManager __instance)
    {
        gameController = UnityEngine.Object.FindObjectOfType<GameController>();
        itemsToAdd = FindItems();
    }

    private static GameObject[] FindItems()
    {
        string[] prefabNames = new string[]
        {
            "hazard_cone",
            "copper_ingot",
            "steel_ingot",
            "water_pouch"
        };
        // FindObjectsOfTypeAll also returns inactive objects and loaded assets. If several objects
        // share a name, all are kept, and the lookups later take the first match.
        return Resources.FindObjectsOfTypeAll<GameObject>()
                .Where(go => prefabNames.Contains(go.name))
                .ToArray();
    }
}

[HarmonyPatch]
public static class TerminalInterpreterPatches
{
    private static TerminalInterpreter interpreter;

    [HarmonyPatch(typeof(TerminalInterpreter), "OpenShopCommand")]
    [HarmonyPostfix]
    public static void AfterOpenShopCmd(TerminalInterpreter __instance)
    {
        interpreter = __instance;
        refreshItems();
    }

    [HarmonyPatch(typeof(TerminalInterpreter), "BuyItemCommand")]
    [HarmonyPrefix]
    public static bool BeforeBuyItemCmd(TerminalInterpreter __instance)
    {
        interpreter = __instance;
        refreshItems();
        // Returning true lets the original buy command run after the refresh, so it sees the
        // current prices.
        return true;
    }
    public static void refreshItems()
    {
        if (interpreter?.shopCatalog?.items == null) return;
        if (TerminalManagerAwakePatch.gameController == null) return;

        foreach (var r in TerminalManagerAwakePatch.gameController.resourceRates)
        {
            
            GameObject prefab;
            // Resource types outside these four cases are logged and skipped.
            switch (r.Key)
            {
                case ResourceTypes.stone:
                    prefab = TerminalManagerAwakePatch.itemsToAdd.FirstOrDefault(p => p.name == "hazard_cone");
                    break;
                case ResourceTypes.copper:
                    prefab = TerminalManagerAwakePatch.itemsToAdd.FirstOrDefault(p => p.name == "copper_ingot");
                    break;
                case ResourceTypes.steel:
                    prefab = TerminalManagerAwakePatch.itemsToAdd.FirstOrDefault(p => p.name == "steel_ingot");
                    break;
                case ResourceTypes.water:
                    prefab = TerminalManagerAwakePatch.itemsToAdd.FirstOrDefault(p => p.name == "water_pouch");
                    break;
                default:
                    Debug.LogWarning($"BuyResourcesMod: Prefab for '{r.Key}' not found!");
                    continue;
            }
            addItem(interpreter, prefab, r.Value);
        }
    }
    private static void addItem(TerminalInterpreter interpreter, GameObject pNewItem, int pPrice)
    {
        // Prüfung: Existiert das Item bereits in der Liste?
        if (Array.Exists(interpreter.shopCatalog.items, i => i != null && i.item == pNewItem))
            removeItem(interpreter, pNewItem);

        // Items with a negative rate are not listed.
        if (pNewItem == null || pPrice < 0) return;

        // A new ShopItem is made on each refresh. Because the old entry was removed above, the
        // catalog keeps one entry per prefab.
        var newShopItem = ScriptableObject.CreateInstance<ShopItem>();
        newShopItem.item = pNewItem;
        newShopItem.price = pPrice;

        // Neues Array mit alle alten und zusätzlichem Item
        interpreter.shopCatalog.items = interpreter.shopCatalog.items.Concat(new ShopItem[] { newShopItem }).ToArray();
    }
    private static void removeItem(TerminalInterpreter interpreter, GameObject pItem)
    {
        // Entries are matched by prefab name, so every entry with that name is removed. Null
        // entries are dropped as well.
        interpreter.shopCatalog.items = interpreter.shopCatalog.items
            .Where(i => i != null && i.item.name != pItem.name)
            .ToArray();
    }
}
