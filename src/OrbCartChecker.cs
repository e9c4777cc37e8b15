using UnityEngine;

namespace OrbCart
{
    // Marks the inside-box checker of an Orb C.A.R.T., the only checker that Patches restricts.
    internal class OrbCartChecker : MonoBehaviour { }
}
