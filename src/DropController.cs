using UnityEngine;
using System.Collections.Generic;

public class DropController : MonoBehaviour
{
    // Percentage chance that a killed animal drops a weapon.
    public float dropRate = 25;
    public List<GameObject> weaponDrops = new List<GameObject>();

    // null once every weapon has dropped.
    public GameObject GetNextWeaponDrop()
    {
        return weaponDrops.Count > 0 ? weaponDrops[0] : null;
    }

    public void removeListComponent()
    {
        if (weaponDrops.Count > 0)
            weaponDrops.RemoveAt(0);
    }
}
