/*
 * Shows the win screen and reveals the replay control after three seconds. The replay button
 * reloads the scene named StartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinScene : MonoBehaviour
{
    [SerializeField] GameObject _againGameObject;
    private void Start()
    {
        _againGameObject.SetActive(false);
        // The delayed call looks up ShowAgainGO by its string name.
        Invoke("ShowAgainGO", 3f);
    }

    private void ShowAgainGO()
    {
        _againGameObject.SetActive(true);
    }

    public void _Button_Again()
    {
        SceneManager.LoadScene("StartScene");
    }
}
