/*
 * Turns on listed mesh colliders one at a time, one every timeDelay seconds of unscaled time, then
 * removes this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnableMeshCollider : MonoBehaviour
{
    int i;

    public float timeDelay = 1;
    float timer;
    [SerializeField]
    public List<MeshCollider> meshCollider;

    public void Start()
    {

    }
    void Update()
    {


        if (meshCollider != null)
            if (meshCollider.Count > 0)
            {
                // Unscaled time keeps this going when timeScale is 0. timer starts at 0, so the
                // first collider turns on in the first frame.
                timer -= Time.unscaledDeltaTime;
                if (timer < 0)
                {
                    if (i < meshCollider.Count)
                    {
                        meshCollider[i].enabled = true;
                        i = i + 1;
                        timer = timeDelay;
                    }
                    else
                    {
                        // This runs one more timeDelay after the last collider is enabled.
                        Destroy(this);
                    }
                }

            }



    }
}
