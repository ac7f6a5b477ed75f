/*
 * Plays a six-sprite sequence on a panel when a new game set starts, then hands control back
 * through a callback. StartNewGameSet shows the object, stores the callback and starts the
 * coroutine. The coroutine swaps the sprite every 0.75 seconds, so the callback fires about 3.75
 * seconds after the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NewGameStartSetPanel : MonoBehaviour
{
    [SerializeField] private Sprite StartPhase1;
    [SerializeField] private Sprite StartPhase2;
    [SerializeField] private Sprite StartPhase3;
    [SerializeField] private Sprite StartPhase4;
    [SerializeField] private Sprite StartPhase5;
    [SerializeField] private Sprite StartPhase6;
    public Image PanelImage;


    private UnityAction _selfCallback;

    public void StartNewGameSet(UnityAction callback)
    {

        gameObject.SetActive(true);
        // A second call before the sequence ends replaces the stored callback and starts another
        // coroutine, so both coroutines end by calling the newer callback.
        _selfCallback = callback;
        StartCoroutine(StartGameCoroutine());
    }

    IEnumerator StartGameCoroutine()
    {

        PanelImage.sprite = StartPhase1;
        yield return new WaitForSeconds(0.75f);

        PanelImage.sprite = StartPhase2;
        yield return new WaitForSeconds(0.75f);

        PanelImage.sprite = StartPhase3;
        yield return new WaitForSeconds(0.75f);

        PanelImage.sprite = StartPhase4;
        yield return new WaitForSeconds(0.75f);

        PanelImage.sprite = StartPhase5;
        yield return new WaitForSeconds(0.75f);

        PanelImage.sprite = StartPhase6;
        _selfCallback();
        // Deactivating the object also stops its coroutines, so nothing may follow this line.
        gameObject.SetActive(false);
    }
}
