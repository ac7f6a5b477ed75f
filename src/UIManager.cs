/*
 * Central controller for the match screen, reached through the static Instance that Awake sets, so
 * other code can use it only after this object wakes. It runs the turn timer, shown by a rotating
 * clock and a draining slider: 20 seconds for the first turn and 10 for later turns. It shows the
 * opponent's claim and the round result, then waits 2.3 seconds before calling the turn checker
 * back. While the player deliberates, BeginUrge spawns nagging labels at random intervals until
 * EndUrge clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;




public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public NewGameStartSetPanel NewGameStartSetPanelReference;
    public PlotPanel PlotPanelReference;

    public Slider TimeCountSlider;

    public float TimeCounterTime;
    [SerializeField] private Transform _clockTransform;

    public GameObject Hostage1DialogueHolder;
    public Text Hostage1Text;
    public GameObject Hostage2DialogueHolder;
    public Text Hostage2Text;
    public GameObject Hostage3DialogueHolder;
    public Text Hostage3Text;

    public GameObject EnemyDialogueGO;
    public Text EnemyDialogueText;

    public Text PlayerChipCountText;
    public Text EnemyChipCountText;
    public ChipContainer PlayerChipContainer;
    public ChipContainer EnemyChipContainer;

    public GameObject BossDialogueGO;
    public Text BossDialogueText;

    public GameObject PlayerChooseToCoopButtonGO;
    public GameObject PlayerChooseToDeceiveButtonGO;

    private UnityAction _checkNextTurn;

    /// <summary>
    /// Time builds up only from the deltaTime passed in, so callers advance it by calling this
    /// repeatedly. Example for a later turn at TimeCounterTime 5: the clock turns -180 degrees and
    /// the slider reads 0.5.
    /// </summary>
    public void UpdateTimeCounter(bool needElapsed, float deltaTime, UnityAction playerLoseAction, bool ifIsFirstTurn)
    {
        if (needElapsed)
        {
            TimeCounterTime += deltaTime;
        }
        if (ifIsFirstTurn)
        {
            _clockTransform.rotation = Quaternion.Euler(0, 0, -(TimeCounterTime / 20) * 360f);
            TimeCountSlider.value = (20 - TimeCounterTime) / 20f;
            // The timeout fires at 19.8 rather than 20, so the slider stops near 0.01. It then
            // resets the time, restores the choice buttons and runs playerLoseAction.
            if (TimeCounterTime > 19.8f)
            {
                TimeCounterTime = 0;
                BossDialogueGO.SetActive(false);
                PlayerChooseToCoopButtonGO.SetActive(true);
                PlayerChooseToDeceiveButtonGO.SetActive(true);
                needElapsed = false;
                playerLoseAction();
            }


        }
        else
        {
            _clockTransform.rotation = Quaternion.Euler(0, 0, -(TimeCounterTime / 10) * 360f);
            TimeCountSlider.value = (10 - TimeCounterTime) / 10f;
            if (TimeCounterTime > 9.8f)
            {
                TimeCounterTime = 0;
                BossDialogueGO.SetActive(false);
                PlayerChooseToCoopButtonGO.SetActive(true);
                PlayerChooseToDeceiveButtonGO.SetActive(true);
                needElapsed = false;
                playerLoseAction();
            }
        }
    }



    private void Awake()
    {
        Instance = this;
    }

    public void ShowEnemyDialogue(bool showIfCoop)
    {
        EnemyDialogueGO.SetActive(true);
        if (showIfCoop)
        {
            EnemyDialogueText.text = "我选择了合作";
        }
        else
        {
            EnemyDialogueText.text = "我没有选择合作";
        }
    }

    public void ShowBossDialogue(bool playerCoop, bool EnemyCoop, UnityAction checkNextTurn)
    {
        // A second call within 2.3 seconds replaces this callback, so both pending invokes call
        // the newer one.
        _checkNextTurn = checkNextTurn;
        BossDialogueGO.SetActive(true);
        if (playerCoop && EnemyCoop)
        {
            BossDialogueText.text = "你们两位都选择了合作，你们都会获得两枚筹码。";
        }
        else if (!playerCoop && !EnemyCoop)
        {
            BossDialogueText.text = "你们两位都选择独吞，所以你们都会额外再扣除一枚筹码。";
        }
        else
        {
            BossDialogueText.text = "你们其中一人选择了独吞而另一人没有，独吞的人获得4枚筹码";
        }

        // Invoke finds the method by its string name, so renaming NextTurn breaks the delayed
        // call.
        Invoke("NextTurn", 2.3f);
    }

    public void NextTurn()
    {
        _checkNextTurn();
    }

    /// <summary>
    /// Hides only the enemy bubble and the three hostage bubbles. The boss bubble is hidden on the
    /// timer's timeout path instead.
    /// </summary>
    public void StartNewTurnAndHideDialogues()
    {
        EnemyDialogueGO.SetActive(false);
        Hostage1DialogueHolder.SetActive(false);
        Hostage2DialogueHolder.SetActive(false);
        Hostage3DialogueHolder.SetActive(false);
    }
    /// <summary>
    /// The urge coroutine checks this stop flag after each wait.
    /// </summary>
    bool needUrge;
    [Header("催促按钮Prefab")][SerializeField] private GameObject _urgeButtonPrefab;
    [SerializeField] private Transform _urgeButtonGroupParent;
    List<string> urgeTextList = new List<string>()
    {
        "gkdgkdgkdgkdgkdgkd",
        "行不行啊？？",
        "你还在想啥呢？？",
        "别纠结了快选吧",
        "再不选我白头发都长出来了"
    };
    public void BeginUrge()
    {
        needUrge = true;
        StartCoroutine(HostageUrgePlayerCoroutine());
    }

    public void EndUrge()
    {
        needUrge = false;
        ClearAllUrgeLabel();
    }

    /// <summary>
    /// The flag is read only after each 1 to 3 second wait. So after EndUrge no further label
    /// appears. But if BeginUrge runs again within that wait, the old loop sees true and keeps
    /// going beside the new one, doubling the label rate.
    /// </summary>
    IEnumerator HostageUrgePlayerCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1f, 3f));

            if (!needUrge)
            {
                break;
            }
            GenerateOneUrgeLabel();
        }

    }

    public void GenerateOneUrgeLabel()
    {
        GameObject tempUrgeObj = Instantiate(_urgeButtonPrefab, _urgeButtonGroupParent);
        // Integer Random.Range excludes the maximum, so x falls in -246..183 and y in -334..239
        // anchored units.
        tempUrgeObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(Random.Range(-246, 184), Random.Range(-334, 240));
        // The excluded maximum keeps the index within the five texts.
        tempUrgeObj.GetComponentInChildren<Text>().text = urgeTextList[Random.Range(0, urgeTextList.Count)];
    }

    private void ClearAllUrgeLabel()
    {
        // Only labels in this object's hierarchy are found, so _urgeButtonGroupParent must lie
        // inside it for the clear to reach them. Inactive labels are skipped by default.
        UrgeButtonHelper[] urgeHelpers = GetComponentsInChildren<UrgeButtonHelper>();
        foreach (var item in urgeHelpers)
        {
            Destroy(item.gameObject);
        }
    }


}
