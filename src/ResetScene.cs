/*
 * Restarts by reloading SampleScene; static ScoreData.highScore survives the reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour
{
    public void Restart()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
