// Stand-in for the game and REPOLib, with the start that loads plugins.
using System.Reflection;
using BepInEx;
using REPOLib.Modules;
using UnityEngine;
using Object = UnityEngine.Object;

namespace REPOLib.Modules
{
    public static class Items
    {
        public static readonly Dictionary<string, GameObject> RegisteredItems = new();

        public static Item? RegisterItem(ItemAttributes itemAttributes) =>
            RegisteredItems.TryAdd(itemAttributes.item.itemName, itemAttributes.gameObject) ? itemAttributes.item : null;
    }
}

public class Item : ScriptableObject { public string itemName = ""; public float value; }

public class ItemAttributes : MonoBehaviour { public Item item = null!; }

public class ValuableObject : MonoBehaviour { }

public class EnemyValuable : MonoBehaviour { }

public class PhysGrabObjectComponentInsideBoxChecker : MonoBehaviour
{
    public bool checkForValuableTypes = true;
    private List<Type> cachedTypes = null!;

    private void Start() => cachedTypes = [typeof(ValuableObject)];
    public override string ToString() => $"counts {string.Join(", ", cachedTypes.Select(t => t.Name))}, type check {(checkForValuableTypes ? "on" : "off")}";
}

public static class Game
{
    public static void Main(string[] args)
    {
        var pocketCart = new GameObject();
        pocketCart.AddComponent<Renderer>();
        pocketCart.AddComponent<PhysGrabObjectComponentInsideBoxChecker>();
        pocketCart.AddComponent<ItemAttributes>().item = new Item { itemName = "Pocket C.A.R.T.", value = 4000 };
        Resources.Assets["Items/Item Cart Small"] = pocketCart;

        // Each plugin gets a fresh GameObject of its own, where BepInEx's chainloader adds every
        // plugin to one shared manager GameObject.
        foreach (var file in args)
            foreach (var plugin in Assembly.LoadFrom(file).GetTypes().Where(t => t.IsDefined(typeof(BepInPlugin))))
                new GameObject().AddComponent(plugin);

        foreach (var prefab in Items.RegisteredItems.Values.Prepend(pocketCart))
        {
            var cart = Object.Instantiate(prefab);
            var item = cart.GetComponent<ItemAttributes>().item;
            Console.WriteLine($"{item.itemName}: ${item.value}, {cart.GetComponent<Renderer>().sharedMaterial.color}, checker {cart.GetComponent<PhysGrabObjectComponentInsideBoxChecker>()}");
        }
    }
}
