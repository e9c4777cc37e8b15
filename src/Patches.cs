using System.Collections.Generic;
using HarmonyLib;

namespace OrbCart
{
    /// <summary>
    /// Restricts the Orb C.A.R.T.'s inside-box checker to enemy valuables (orbs)
    /// and turns off its valuable-type check.
    /// </summary>
    [HarmonyPatch]
    internal static class Patches
    {
        /// <summary>
        /// Runs after the checker's own Start, so its type list is already built before it gets
        /// overwritten here.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPatch(typeof(PhysGrabObjectComponentInsideBoxChecker), "Start")]
        private static void InsideBoxCheckerStart(PhysGrabObjectComponentInsideBoxChecker __instance, List<System.Type> ___cachedTypes)
        {
            if (__instance.GetComponent<OrbCartChecker>() == null) return;
            if (___cachedTypes == null) return;

            // Clearing first leaves EnemyValuable as the only accepted type, so other valuables
            // never count toward this cart's contents.
            ___cachedTypes.Clear();
            ___cachedTypes.Add(typeof(EnemyValuable));
            __instance.checkForValuableTypes = false;
        }
    }
}
