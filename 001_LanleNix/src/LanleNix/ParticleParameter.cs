using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// One particle prefab and the socket it plays on: a HoldWeaponType number, or, when that is
    /// HOLE_WEAPON_TYPE_NA, the socket with socketID.
    /// </summary>
    [System.Serializable]
    public class ParticleParameter
    {
        public GameObject particle;
        public int unitSocket;
        public int socketID;
    }
}
