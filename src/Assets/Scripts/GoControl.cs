/*
 * Game-over panel: Init shows the name object at indexName and the score, then plays the video ad
 * if one is ready, and Replay and BackToMenu load scenes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GoControl : MonoBehaviour
{
    public GameObject[] name;

    public UILabel _score;

    public GameObject obj;

    public void Init(int indexName,int score)
    {
        name[indexName].SetActive(true);
        _score.text = "" + score;

        if (Advertisement.IsReady())
            Advertisement.Show("video");
    }

    public void Replay()
    {
        Application.LoadLevel("gameplay");
    }
    public void BackToMenu()
    {
        Application.LoadLevel("start");
    }
}
