/*
 * On a tap, launches the current player away from the tapped half of the screen, turns it,
 * triggers the "InAir" animation and fires the weapon, then blocks further jumps until a
 * 0.9-second timer runs out.
 */
using UnityEngine;

public class Slide : MonoBehaviour
{
    public GameManager gm;
    public bool InAir;
    public Touch touch;
    public Vector3 pos;
    public int sensetive;
    public int halfwidth;
    public float timer;
    private static Slide _instance;

    public static Slide Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Slide>();
            }
            return _instance;
        }
    }

    public void began()
    {
        if (!InAir)
        {
            InAir = true;
            timer = 0.9f;
            pos = Input.mousePosition;
            // A tap right of halfwidth pushes along (-1, 2, 0) times sensetive; with sensetive 100
            // that is (-100, 200, 0). A tap on the left pushes the opposite way along x.
            if (halfwidth < pos.x)
            {
                gm.Player[gm.Playercurr].transform.parent.GetComponent<Rigidbody>()
                    .AddForce(new Vector3(-1, 2, 0) * sensetive);
                // (0, 0.7, 0, 0.7) is roughly a 90° turn about the y axis, and the other branch
                // turns the opposite way.
                gm.Player[gm.Playercurr].transform.parent.localRotation =
                    new Quaternion(0, 0.7f, 0, 0.7f);
            }
            else
            {
                gm.Player[gm.Playercurr].transform.parent.GetComponent<Rigidbody>()
                    .AddForce(new Vector3(1, 2, 0) * sensetive);
                gm.Player[gm.Playercurr].transform.parent.localRotation =
                    new Quaternion(0, -0.7f, 0, 0.7f);
            }

            gm.PlayerAnim.SetTrigger("InAir");
           WeaponController.Instance.ShootFromWeapon();
        }
    }

    void Update()
    {
        // Once the timer drops below zero, jumps are allowed again, and the timer is parked at a
        // large value until began resets it.
        if (InAir)
        {
            timer = timer - Time.deltaTime;
            if (timer < 0)
            {
                InAir = false;
                timer = 9999999;
            }
        }
    }
}
