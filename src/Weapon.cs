/*
 * Holds per-weapon data: bullet object, damage, force value, display name.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject bullet;
    public int damage;
    public int constantForceValue;
    public string nameweapon;
}
