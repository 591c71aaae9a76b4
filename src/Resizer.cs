/*
 * Stretches objects' horizontal positions to fit the screen's aspect ratio. Awake saves each
 * starting position. ResizeGUI scales x by the current aspect divided by w/h, and pressing U runs
 * it again.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {
    public GameObject[] btn;
    Vector3[] vbtn;
    float cw;
    float ch;
    float ck;
    public float w=4;
    public float h=3;
    float k=1;
       
    public void ResizeGUI()
    {
        k=w/h;
        cw = Screen.width;
        ch = Screen.height;
        ck = cw / ch;
        for (int i=0;i<btn.Length;i++){
            // For example, with w=4, h=3 and a 1920×1080 screen, k=1.333 and ck=1.778, so x is
            // scaled by 1.333. y and z stay as saved.
            btn[i].transform.position = new Vector3(vbtn[i].x* ck/k,vbtn[i].y,vbtn[i].z);
        }
     
    }
    public void Awake(){
        vbtn = new Vector3[btn.Length];
        for (int i = 0; i < btn.Length; i++)
        {
            vbtn[i] = btn[i].transform.position;
        }
        ResizeGUI();
    }
    public void Update(){
        if(Input.GetKeyDown(KeyCode.U))
        ResizeGUI();
        
    }

}
