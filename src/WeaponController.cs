using UnityEngine;

/// <summary>
/// The weapons of the character now shown: which one is in hand, its name and damage, and its shot.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public int current;
    public Weapon[] weapons;
    public string weaponName;
    public int currentdamage;
    private static WeaponController _instance;
    public static WeaponController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WeaponController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the character shown is active, so its Animator is the one found. Its weapons are taken
    /// active or not, in order.
    /// </summary>
    public void FindWeapons()
    {
        weapons = FindObjectOfType<Animator>().GetComponentsInChildren<Weapon>(true);
        ChangeWeapons();
    }

    public void ChangeWeapons()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].gameObject.SetActive(i == current);
        }
        weaponName = weapons[current].nameweapon;
        currentdamage = weapons[current].damage;
    }

    /// <summary>
    /// The bullet starts at the weapon and is pushed along the weapon's forward direction.
    /// </summary>
    public void ShootFromWeapon()
    {
        Transform muzzle = weapons[current].transform;
        GameObject shot = Instantiate(weapons[current].bullet, muzzle.position, muzzle.rotation);
        shot.GetComponent<Rigidbody>().AddForce(muzzle.forward * weapons[current].constantForceValue);
        SoundController.Instance.Shoot.Play();
    }
}
