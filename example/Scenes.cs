/*
 * Builds the game's four scenes from code and registers each builder with Engine under its scene
 * name, so that SceneManager.LoadScene can find it. A builder runs at the start of the frame after
 * the load, while Engine counts a build in progress. As a result, no Awake fires until the builder
 * has made every object and filled every field: public ones directly and private ones through Set.
 * Objects are made in hierarchy order, which is the order TextScreen prints them. A button's
 * object name is the word the host types to click it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's four scenes in code, as the engine's scene loader would: it makes the objects,
/// adds the scripts and sets their serialized fields, private ones by name. Art is missing, so
/// each sprite is a blank placeholder named for what it shows.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("StartScene", BuildStartScene);
        Engine.RegisterScene("000", BuildGameScene);
        // The win and lose scenes differ only in script type: each is one root object holding the
        // script plus a root Again button whose click calls that script, and the script receives
        // the button's object in its private _againGameObject field.
        Engine.RegisterScene("WinScene", () =>
        {
            var script = Make("WinScene").AddComponent<WinScene>();
            Set(script, "_againGameObject", MakeButton("Again", null, script._Button_Again).gameObject);
        });
        Engine.RegisterScene("LoseScene", () =>
        {
            var script = Make("LoseScene").AddComponent<LoseScene>();
            Set(script, "_againGameObject", MakeButton("Again", null, script._Button_Again).gameObject);
        });
    }

    private static void BuildStartScene()
    {
        var menu = Make("StartMenu").AddComponent<StartSceneManagement>();
        MakeButton("Start", null, menu._Button_StartGame);
        MakeButton("Intro", null, menu._Button_Intro);
        MakeButton("Quit", null, menu._Button_QuitGame);
        // The intro panel is itself a button wired to _Button_IntroClick, with IntroText as its
        // child.
        menu.IntroPanelGO = MakeButton("IntroPanel", null, menu._Button_IntroClick).gameObject;
        menu.IntroText = Make("IntroText", menu.IntroPanelGO.transform).AddComponent<Text>();
        // Inactive from the start, so the panel and its text are neither printed nor found by a
        // click until SetActive(true) is called on it.
        menu.IntroPanelGO.SetActive(false);
    }

    private static void BuildGameScene()
    {
        var managerObject = Make("GameManager");
        var game = managerObject.AddComponent<GameManager>();
        game.HostageManagerReference = managerObject.AddComponent<HostageManager>();
        game.PlayerBehaviourReference = managerObject.AddComponent<PlayerBehaviour>();
        Set(game, "_AudioSource", managerObject.AddComponent<AudioSource>());

        var enemy = Make("Enemy");
        game.EnemySpriteRenderer = enemy.AddComponent<SpriteRenderer>();
        Set(game, "_enemyGO", enemy);
        // Each EnemyType member name must match a GameManager field that takes a Sprite.
        foreach (var enemyType in Enum.GetNames(typeof(EnemyType)))
        {
            Set(game, enemyType, Placeholder(enemyType));
        }
        var hostages = Make("Hostages");
        game.HostageManagerReference.Hostage1_GO = MakeSprite("Hostage1", hostages.transform);
        game.HostageManagerReference.Hostage2_GO = MakeSprite("Hostage2", hostages.transform);
        game.HostageManagerReference.Hostage3_GO = MakeSprite("Hostage3", hostages.transform);

        var ui = Make("UI");
        var manager = ui.AddComponent<UIManager>();
        var opening = Make("Opening", ui.transform).AddComponent<NewGameStartSetPanel>();
        opening.PanelImage = opening.gameObject.AddComponent<Image>();
        for (int i = 1; i <= 6; i++)
        {
            // Six fields, StartPhase1 to StartPhase6, are set by name; each sprite's name is what
            // the screen prints for the panel image.
            Set(opening, "StartPhase" + i, Placeholder("StartPhase" + i));
        }
        manager.NewGameStartSetPanelReference = opening;

        var board = Make("Board", ui.transform).transform;
        manager.EnemyDialogueText = MakeText("EnemyDialogue", board);
        manager.EnemyDialogueGO = manager.EnemyDialogueText.gameObject;
        manager.Hostage1Text = MakeText("Hostage1Dialogue", board);
        manager.Hostage1DialogueHolder = manager.Hostage1Text.gameObject;
        manager.Hostage2Text = MakeText("Hostage2Dialogue", board);
        manager.Hostage2DialogueHolder = manager.Hostage2Text.gameObject;
        manager.Hostage3Text = MakeText("Hostage3Dialogue", board);
        manager.Hostage3DialogueHolder = manager.Hostage3Text.gameObject;
        manager.BossDialogueText = MakeText("BossDialogue", board);
        manager.BossDialogueGO = manager.BossDialogueText.gameObject;
        manager.PlayerChipCountText = MakeText("PlayerChips", board);
        manager.PlayerChipContainer = MakeChipRow("PlayerChipRow", board);
        manager.EnemyChipCountText = MakeText("EnemyChips", board);
        manager.EnemyChipContainer = MakeChipRow("EnemyChipRow", board);
        manager.TimeCountSlider = Make("Timer", board).AddComponent<Slider>();
        Set(manager, "_clockTransform", Make("Clock", board).transform);
        Set(manager, "_urgeButtonGroupParent", Make("UrgeLabels", board).transform);
        manager.PlayerChooseToCoopButtonGO = MakeButton("Coop", board, game._Button_PlayerChooseCoop).gameObject;
        manager.PlayerChooseToDeceiveButtonGO = MakeButton("Deceive", board, game._Button_PlayerChooseDeceive).gameObject;
        Set(game, "_needActiveAfterNewGameStartPanel", new[] { enemy, hostages, board.gameObject });

        var plot = Make("PlotPanel", ui.transform).AddComponent<PlotPanel>();
        // The Plot button sits under the PlotPanel object, and PlotPanel gets that same object as
        // its root transform, button, image and text holder.
        var plotRoot = MakeButton("Plot", plot.transform, plot.OnClick);
        Set(plot, "_rootTransform", plotRoot.transform);
        Set(plot, "_baseButton", plotRoot);
        Set(plot, "_baseImage", plotRoot.gameObject.AddComponent<Image>());
        Set(plot, "_baseText", MakeText("PlotText", plotRoot.transform));
        // Inactive from the start, so Plot is missing from the button list until it is activated.
        plotRoot.gameObject.SetActive(false);
        manager.PlotPanelReference = plot;

        var urgeLabel = Make("UrgeLabel");
        // With no parent and no place among the roots, the object is never active in hierarchy, so
        // it gets no Awake, Start or Update and is not printed. An Instantiate copy does get its
        // Awake, and the copy's onClick starts with no listeners.
        Engine.KeepOutsideScene(urgeLabel);
        // AddComponent puts a Transform in place of the first component, so this replaces the
        // plain Transform every object starts with.
        urgeLabel.AddComponent<RectTransform>();
        urgeLabel.AddComponent<Image>();
        urgeLabel.AddComponent<Button>();
        urgeLabel.AddComponent<UrgeButtonHelper>();
        MakeText("UrgeText", urgeLabel.transform);
        Set(manager, "_urgeButtonPrefab", urgeLabel);
    }

    private static GameObject Make(string name, Transform parent = null)
    {
        var obj = new GameObject(name);
        if (parent != null)
        {
            // Every new object starts as a scene root; setting a parent moves it from the roots to
            // the end of the parent's children.
            obj.transform.parent = parent;
        }
        return obj;
    }

    private static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private static GameObject MakeSprite(string name, Transform parent)
    {
        var obj = Make(name, parent);
        obj.AddComponent<SpriteRenderer>().sprite = Placeholder(name);
        return obj;
    }

    /// <summary>
    /// 20 chips a row, fewer than the 25 a match can reach.
    /// </summary>
    private static ChipContainer MakeChipRow(string name, Transform parent)
    {
        var row = Make(name, parent).AddComponent<ChipContainer>();
        row.SelfChipSpriteRendererList = new List<SpriteRenderer>();
        for (int i = 0; i < 20; i++)
        {
            // Each chip is an object named Chip showing a sprite named Chip, so while all twenty
            // are shown the screen prints the row as one line, Chip: Chip x20.
            row.SelfChipSpriteRendererList.Add(MakeSprite("Chip", row.transform).GetComponent<SpriteRenderer>());
        }
        return row;
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        // The button has no Text or Image, so the screen lists it only by its object name, and
        // typing that name clicks the first enabled one found.
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    private static Sprite Placeholder(string name)
    {
        // The sprite carries only a name, which is what the screen prints for it.
        return new Sprite { name = name };
    }

    private static void Set(object target, string field, object value)
    {
        // Only the target's runtime type is searched, so a private field declared on a base class
        // is not found. For an unknown name GetField returns null and the call throws, and a value
        // of the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
