/*
 * In every scene except build index 0, sets Slide.Instance.InAir to false on trigger contact: with
 * Cover if this object is tagged Player, else with Player or Legs.
 */
using UnityEngine;

public class BoxPlane : MonoBehaviour {
	void Start () {
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) {
			// Destroy(this) removes only this component and leaves the GameObject.
			Destroy(this);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider col)
    {  
     if (this.tag == "Player")
	 {
		if (col.CompareTag("Cover"))  
      {
       Slide.Instance.InAir=false;
        
	  }
	 } 
      else
	  {
		  if (col.CompareTag("Player") || col.CompareTag("Legs"))
	   {
		   Slide.Instance.InAir=false;
	   }
	  }
    }
  
}
