/*
 * Hides the retry control, reveals it three seconds after Start through Invoke, and loads
 * StartScene when pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseScene : MonoBehaviour
{
    [SerializeField] private GameObject _againGameObject;
    private void Start()
    {
        _againGameObject.SetActive(false);
        Invoke("ShowAgainGO",3);
    }

    void ShowAgainGO()
    {
        _againGameObject.SetActive(true);
    }

    public void _Button_Again()
    {
        SceneManager.LoadScene("StartScene");
    }
}
