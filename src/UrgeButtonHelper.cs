/*
 * Makes a spawned urge label blink and removes it when it is clicked. Start caches the Image,
 * Button and child Text, then starts a loop. The loop switches between a translucent dark gray and
 * white every 0.75 seconds until the object is destroyed, by its own click listener or by the
 * manager's clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UrgeButtonHelper : MonoBehaviour
{

    private Button _selfButton;
    private Image _SelfImage;
    /// <summary>
    /// Shared by every instance. Alpha 0.35 lets what lies behind show through.
    /// </summary>
    private static Color grayColor = new Color(0.0625f, 0.0625f, 0.0625f, 0.35f);
    private Text _selfText;

    void Start()
    {
        _SelfImage = GetComponent<Image>();
        _selfButton = GetComponent<Button>();
        _selfText = GetComponentInChildren<Text>();
        StartCoroutine(Blink());
        _selfButton.onClick.AddListener(RemoveThisButton);
    }

    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.75f);
            _SelfImage.color = grayColor;
            _selfText.color = grayColor;
            yield return new WaitForSeconds(0.75f);
            _SelfImage.color = Color.white;
            _selfText.color = Color.white;
        }
    }

    private void RemoveThisButton()
    {
        Destroy(transform.gameObject);
    }
}
