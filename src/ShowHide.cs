/*
 * Each frame, shows btn1 and btn2 while any GameObject in menu is active, and hides them when none
 * is.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {
    public GameObject[] menu;//перечень меню
    public GameObject btn1;
    public GameObject btn2;
    bool isMenuOpen;//проверка на активность окон
    int i;
	// Update is called once per frame
	void Update () {
        // The flag is reset every frame, so the buttons always follow the current menu state. An
        // empty menu hides both buttons.
        isMenuOpen = false;
        foreach (GameObject m in menu){
            if (m.activeSelf)
            {
                isMenuOpen = true;
            }
        }
        if (isMenuOpen)
        {
            // activeSelf is checked first, so SetActive is only called when the state really
            // changes.
            if (!btn1.activeSelf)
            {
                btn1.SetActive(true);
            }
            if (!btn2.activeSelf)
            {
                btn2.SetActive(true);
            }
           
        }
        else
        {
            if (btn1.activeSelf)
            {
                btn1.SetActive(false);
            }
            if (btn2.activeSelf)
            {
                btn2.SetActive(false);
            }
            
          
        }
	}
}
