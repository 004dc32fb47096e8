/*
 * Loads a named scene or reloads the current one, behind a static cooldown shared by every
 * instance.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    public string SceneName;
    private static float _nextSceneChange;
    private static float _nextSceneDelay = 1f;

    private void OnDisable()
    {
    }

    public void ChangeCurrentScene()
    {
        // Calls within one second of any instance's last load are dropped.
        if (_nextSceneChange > Time.time)
        {
            return;
        }

        _nextSceneChange = Time.time + _nextSceneDelay;
        Application.LoadLevel(SceneName);
    }

    public void RestartCurrentScene()
    {
        if (_nextSceneChange > Time.time)
        {
            return;
        }

        _nextSceneChange = Time.time + _nextSceneDelay;
        Application.LoadLevel(Application.loadedLevel);
    }

    private void OnPauseChange(bool isPaused)
    {
    }
}
