using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlotPanel : MonoBehaviour
{
    [SerializeField] private Transform _rootTransform;
    [SerializeField] private Image _baseImage;
    [SerializeField] private Text _baseText;
    [SerializeField] private Button _baseButton;

    private List<string> _needShowTextList;
    private int _currentTextIndex;

    private UnityAction _endAction;
    private bool waitForFadeOut;
    private Color _baseImageColor;

    private void Awake()
    {
    }

    /// <summary>
    /// The caller passes a list of at least one line, since the fade-in shows item 0. With wait
    /// false, the callback fires on the last click, before the fade-out starts.
    /// </summary>
    public void ShowThisPanel(List<string> needShowText, UnityAction callback, bool wait = true)
    {
        waitForFadeOut = wait;
        _endAction = callback;
        _rootTransform.gameObject.SetActive(true);
        _currentTextIndex = 0;
        _needShowTextList = needShowText;
        FadeIn();
    }


    private void FadeIn()
    {
        _baseImage.color = Color.clear;
        StartCoroutine(FadeInCoroutine());
    }

    /// <summary>
    /// Alpha rises by 0.02 each frame, so a full fade takes about 50 frames. The text appears only
    /// once alpha reaches roughly 1.
    /// </summary>
    IEnumerator FadeInCoroutine()
    {
        float aValue = 0f;
        while (!Mathf.Approximately(_baseImage.color.a, 1))
        {
            aValue += 0.02f;
            _baseImageColor.a = aValue;
            _baseImage.color = _baseImageColor;
            yield return null; 
        }

        _baseText.text = _needShowTextList[0];
    }


    private void FadeOut()
    {
       
        _baseImage.color = Color.black;
        StartCoroutine(FadeOutCoroutine());
    }

    /// <summary>
    /// Alpha falls by 0.02 each frame until it is at or below 0.01, about 50 frames. After that the
    /// root is hidden and, when the panel waits for the fade-out, the callback runs.
    /// </summary>
    IEnumerator FadeOutCoroutine()
    {
        float aValue = 1f;
        while (_baseImage.color.a > 0.01f)
        {
            aValue -= 0.02f;
            _baseImageColor.a = aValue;
            _baseImage.color = _baseImageColor;
            yield return null; 
        }
        _rootTransform.gameObject.SetActive(false);
        if (waitForFadeOut)
        {
            _endAction();
        }
    }


    public void OnClick()
    {
        // The fade-out has begun, so a further click has no line to show and ends nothing.
        if (_currentTextIndex == _needShowTextList.Count)
        {
            return;
        }
        // The last line has been reached, so this click ends the panel instead of advancing.
        if (_currentTextIndex + 1 == _needShowTextList.Count)
        {
            // Without waiting, the callback runs now instead of when the fade ends.
            if (!waitForFadeOut)
            {
                _endAction();
            }

            _currentTextIndex++;
            FadeOut();
            return;
        }

        _currentTextIndex++;
        _baseText.text = _needShowTextList[_currentTextIndex];
    }
}
