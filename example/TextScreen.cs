using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen as text, and clicks on its buttons.
/// </summary>
public static class TextScreen
{
    /// <summary>
    /// The scene's name and the game time, then each active object that shows something, in
    /// hierarchy order, and last the buttons that can be clicked. Neighbours under one parent that
    /// show the same thing print once with their count.
    /// </summary>
    public static string Render()
    {
        var lines = new List<string> { "[" + Engine.SceneName + "] " + Engine.Time.ToString("0.00", CultureInfo.InvariantCulture) + " s" };
        var buttons = new List<string>();
        Write(Engine.SceneRoots.ToList(), lines, buttons);
        var counted = buttons.GroupBy(b => b).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
        lines.Add("buttons: " + string.Join(", ", counted));
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Clicks the first button on screen with that name, in a frame of its own as the engine's
    /// input does; false when there is none.
    /// </summary>
    public static bool Click(string name)
    {
        var button = Engine.SceneRoots.ToList().SelectMany(r => r.transform.GetComponentsInChildren<Button>()).FirstOrDefault(b => b.enabled && b.gameObject.name == name);
        if (button != null)
        {
            Engine.Frame(button.onClick.Invoke);
        }
        return button != null;
    }

    private static void Write(List<GameObject> siblings, List<string> lines, List<string> buttons)
    {
        string previous = null;
        int count = 0;
        foreach (var obj in siblings.Where(o => o.activeSelf))
        {
            var block = new List<string>();
            var shown = Shown(obj).ToList();
            if (shown.Any())
            {
                block.Add(obj.name + ": " + string.Join(" | ", shown));
            }
            if (obj.GetComponent<Button>()?.enabled == true)
            {
                buttons.Add(obj.name);
            }
            Write(Enumerable.Range(0, obj.transform.childCount).Select(i => obj.transform.GetChild(i).gameObject).ToList(), block, buttons);
            if (block.Count == 1 && block[0] == previous)
            {
                count++;
                lines[lines.Count - 1] = previous + " x" + count;
                continue;
            }
            lines.AddRange(block);
            previous = block.Count == 1 ? block[0] : null;
            count = 1;
        }
    }

    private static IEnumerable<string> Shown(GameObject obj)
    {
        var text = obj.GetComponent<Text>();
        if (text != null && text.enabled && text.text != "")
        {
            yield return text.text;
        }
        var spriteRenderer = obj.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null && spriteRenderer.enabled && spriteRenderer.sprite != null)
        {
            yield return spriteRenderer.sprite.name;
        }
        var image = obj.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
        {
            yield return image.sprite.name;
        }
        var slider = obj.GetComponent<Slider>();
        if (slider != null)
        {
            yield return slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
