/*
 * Builds a level piece by piece behind a loading screen while game time is frozen. For each prefab
 * in turn, its direct children are copied one per timer delay under a scene object named after
 * that prefab. Start freezes time, shows the screen and prepares the first prefab. Update steps
 * through prefabs with i and children with j, using unscaled time, and collects disabled mesh
 * colliders from each copy. After the last prefab it hands those colliders to EnableMeshCollider
 * and destroys itself, so OnDestroy resumes music and time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(EnableMeshCollider))]
public class Init : MonoBehaviour
{
    public List<GameObject> prefabs;
    public Transform[] currentPrefab;
    public List<Transform> currentList;

    int i = 0;
    int j = 0;

    float timer = 0;
    public float timeDelay = 1.0f;

    Text txt;
    Image fill;

    public GameObject loadingScreen;
    GameObject instLoading;

    GameObject parent;

    private static Init _instance;

    List<MeshCollider> meshCollider;
    EnableMeshCollider enableMesh;

    /// <summary>
    /// Found with FindObjectOfType on first access and cached; while no Init exists it returns null
    /// and searches again next time.
    /// </summary>
    public static Init Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<Init>();
            return _instance;
        }
    }

    Canvas canvas;

    // Use this for initialization
    public void Start()
    {
        // Stays frozen until OnDestroy sets it back to 1, which is why Update counts down with
        // unscaled time.
        Time.timeScale = 0;
        canvas = FindObjectOfType<Canvas>();
        instLoading = Instantiate(loadingScreen, canvas.transform.position, canvas.transform.rotation);
        instLoading.transform.parent = canvas.transform;

        // Reset after reparenting, because assigning the parent keeps the world offset; this puts
        // the screen at the canvas origin.
        instLoading.transform.localPosition = Vector3.zero;

        //Достаем все полезное
        Image[] arr = instLoading.GetComponentsInChildren<Image>();
        // The first Image of Filled type becomes the progress bar.
        foreach (Image img in arr)
        {
            if (img.type == Image.Type.Filled)
            {
                fill = img;
                break;
            }
        }
        txt = instLoading.GetComponentInChildren<Text>();
        enableMesh = GetComponent<EnableMeshCollider>();
        meshCollider = new List<MeshCollider>();

        // The first copy waits three delays, e.g. 3 s with the default delay of 1.
        timer = timeDelay * 3.0f;

        parent = null;
        // Reuses a scene object with the prefab's name if one exists, otherwise creates an empty
        // one; it then takes the prefab root's transform so copied children keep their local
        // placement.
        parent = GameObject.Find(prefabs[i].name);
        if (parent == null)
        {
            parent = new GameObject(prefabs[i].name);
        }
        foreach (Transform t in prefabs[i].transform)
        {
            currentList.Add(t);
        }

        parent.transform.position = prefabs[i].transform.position;
        parent.transform.rotation = prefabs[i].transform.rotation;
        parent.transform.localScale = prefabs[i].transform.localScale;

        currentPrefab = currentList.ToArray();
    }
    /// <summary>
    /// Index i follows the order in which colliders were collected, which is instantiation order.
    /// </summary>
    public void EnableMeshCollider(int i)
    {
        meshCollider[i].enabled = true;
    }
    void Update()
    {
        timer -= Time.unscaledDeltaTime;
        if (timer < 0)
        {
            if (i < prefabs.Count)
            {
                if (j < currentPrefab.Length)
                {
                    // currentList is never cleared, so it still holds children of earlier prefabs;
                    // those fail this check and only advance j without resetting the timer, so
                    // they pass at one per frame.
                    if (currentPrefab[j].parent == prefabs[i].transform)
                    {
                        //Инстантиейтим наш префаб
                        GameObject go = Instantiate<GameObject>(currentPrefab[j].gameObject);
                        go.transform.parent = parent.transform;

                        go.transform.localPosition = currentPrefab[j].localPosition;
                        go.transform.localRotation = currentPrefab[j].localRotation;
                        go.transform.localScale = currentPrefab[j].localScale;

                        // Only an actual copy makes the next step wait a full delay.
                        timer = timeDelay;

                        //В префабе ищем выключенную mesh collider
                        MeshCollider[] arr = go.GetComponentsInChildren<MeshCollider>();
                        foreach (MeshCollider mesh in arr)
                        {
                            // Only colliders that are disabled in the copy are kept, so they can
                            // be switched on later through EnableMeshCollider(int).
                            if (!mesh.enabled)
                            {
                                //Вытащили мешколайдер
                                meshCollider.Add(mesh);
                            }
                        }
                    }
                    j++;
                }
                else
                {
                    //Переходим к след. префабу
                    j = 0;
                    i++;

                    if (i >= prefabs.Count)
                    {
                        instLoading.SetActive(false);
                        enableMesh.meshCollider = meshCollider;
                        // Removing the component stops Update and runs OnDestroy.
                        Destroy(this);
                    }
                    else
                    {
                        parent = null;
                        parent = GameObject.Find(prefabs[i].name);
                        foreach (Transform t in prefabs[i].transform)
                        {
                            currentList.Add(t);
                        }

                        if (parent == null)
                        {
                            parent = new GameObject(prefabs[i].name);
                        }
                        parent.transform.position = prefabs[i].transform.position;
                        parent.transform.rotation = prefabs[i].transform.rotation;
                        parent.transform.localScale = prefabs[i].transform.localScale;

                        currentPrefab = currentList.ToArray();
                    }
                }
            }
            else
            {
                instLoading.SetActive(false);
                enableMesh.meshCollider = meshCollider;
                Destroy(this);
            }
        }
        // Share of the accumulated list walked so far: j = 2 with 8 listed children gives 0.25.
        fill.fillAmount = (float)j / currentList.Count;
    }
    private void OnDestroy()
    {
        // Build index 0 refreshes shop locations; any other scene restores the saved weapon,
        // defaulting to 0, and rebuilds the weapons.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            FindObjectOfType<Canvas>().GetComponentInChildren<ShopItem>(true).FindLocations();
        }
        else
        {
            WeaponController.Instance.current = PlayerPrefs.GetInt("Weapon", 0);
            WeaponController.Instance.FindWeapons();
        }

        if (SoundController.Instance.Music.isActiveAndEnabled)
            SoundController.Instance.Music.Play();

        // Undoes the freeze set in Start.
        Time.timeScale = 1;
    }
}
