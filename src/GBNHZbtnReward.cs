using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward button: a click makes a one-shot loader from its prefab and shows the button loading
/// until the loader calls EndLoading. rewardType 0 gives gold, 1 revives the player.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
    public GameObject loaderPrefab;
    public GameObject loading;
    public int rewardType;

    public void LoadReward()
    {
        GameObject loader = Instantiate(loaderPrefab);
        GBNHZshowReward reward = loader.GetComponent<GBNHZshowReward>();
        reward.btn = gameObject;
        reward.rewardType = rewardType;
        loading.SetActive(true);
        GetComponent<Button>().interactable = false;
    }

    public void EndLoading()
    {
        loading.SetActive(false);
        GetComponent<Button>().interactable = true;
    }
}
