/*
 * Builds the Orb C.A.R.T. prefab from a clone of the Pocket C.A.R.T. with its own renamed,
 * repriced Item, or returns null when that prefab won't load.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace OrbCart
{
    internal static class OrbCartBuilder
    {
        internal static GameObject? Build()
        {
            var pocketCart = Resources.Load<GameObject>("Items/Item Cart Small");
            if (pocketCart == null) return null;

            var cart = Object.Instantiate(pocketCart);
            var attributes = cart.GetComponent<ItemAttributes>();
            // The copy gets its own Item, so the Pocket C.A.R.T. keeps its name and price.
            attributes.item = Object.Instantiate(attributes.item);
            attributes.item.itemName = "Orb C.A.R.T.";
            attributes.item.value *= Plugin.PriceMultiplier;
            cart.GetComponent<PhysGrabObjectComponentInsideBoxChecker>().gameObject.AddComponent<OrbCartChecker>();
            // Using material, not sharedMaterial, gives this copy its own material, so the tint
            // leaves the Pocket C.A.R.T. untouched.
            if (Plugin.TryGetTint(out var tint)) cart.GetComponent<Renderer>().material.color = tint;
            return cart;
        }
    }
}
