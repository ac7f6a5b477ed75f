/*
 * Runs up to five phases, each of five turns against an opponent drawn without replacement from a
 * pool of five. StartNewPhase banks the chips from the phase just ended and resets the phase's
 * chips and turn history. StartNewTurn's coroutine then has the opponent act and the hostages
 * react, and it opens the player's buttons and timer. The button handlers apply payoffs and pass
 * StartNewTurn on as a callback, so turns chain together. After the fifth turn, chip counts decide
 * the phase, and the win and lose coroutines then start the next phase or tally chips against 70.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

//游戏进入结束阶段的触发器：玩家进行了5回合，或者正确的和错误的背叛了敌人
public class GameManager : MonoBehaviour
{
    #region 组件

    /// <summary>
    /// Set in Awake; EnemyBase reads the turn counter and choice history through it.
    /// </summary>
    public static GameManager Instance;
    [SerializeField] public HostageManager HostageManagerReference;
    [SerializeField] public PlayerBehaviour PlayerBehaviourReference;
    [SerializeField] private AudioSource _AudioSource;

    #endregion

    #region 游戏状态变量

    /// <summary>
    /// Both counters start at -1 and are incremented before use, so the first phase and the first
    /// turn are both 0.
    /// </summary>
    [NonSerialized]public int CurrentPhaseCount;
    [NonSerialized]public int CurrentTurnCount;
    public List<EnemyBase> AllWaitingEnemyBase;
    /// <summary>
    /// One entry per answered turn this phase, true for cooperate; opponents read index i as turn
    /// i.
    /// </summary>
    [NonSerialized] public List<bool> PlayerThisPhaseChooseToCoopList;
    [NonSerialized] public bool Hostage1Active;
    [NonSerialized] public bool Hostage2Active;
    [NonSerialized] public bool Hostage3Active;
    public SpriteRenderer EnemySpriteRenderer;
    [SerializeField] private Sprite 复读机;
    [SerializeField] private Sprite 小粉红;
    [SerializeField] private Sprite 福尔摩星;
    [SerializeField] private Sprite 老油条;
    [SerializeField] private Sprite 黑帮老大;
    /// <summary>
    /// Tells UpdateTimeCounter whether the turn timer runs; it is set true only once the choice
    /// buttons are shown.
    /// </summary>
    [NonSerialized]public bool NeedElapseTime;

    #endregion

    #region 游戏过程显示变量

    [Header("##################################33")]
    [SerializeField] private GameObject[] _needActiveAfterNewGameStartPanel;
    [NonSerialized]public EnemyBase CurrentEnemyReference;
    [SerializeField] private GameObject _enemyGO;
    /// <summary>
    /// Set on reaching turn 5. Together with phase 4, it selects the final tally, and only
    /// StartNewGame clears it.
    /// </summary>
    private bool NeedCheckEndGame = false;
    [NonSerialized]public  bool ThisTurnEnemyChooseToCoop;
    [NonSerialized]public bool ThisTurnEnemyTellTruth;
    private List<string> _bossWinCommentList = new List<string>{"有趣","不错。","但..你能走到最后吗？"};
    private List<string> _bossLoseCommentList = new List<string>{"哎呀。怎么办呢。","嘻嘻嘻嘻嘻……","啊噢？又有一个人质归我了呢。"};

    #endregion

    public GameManager()
    {
        CurrentPhaseCount = -1;
        CurrentTurnCount = -1;
        PlayerThisPhaseChooseToCoopList = new List<bool>(5);
        Hostage1Active = true;
        Hostage2Active = true;
        Hostage3Active = true;
    }

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < _needActiveAfterNewGameStartPanel.Length; i++)
        {
            _needActiveAfterNewGameStartPanel[i].SetActive(false);
        }
    }

    /// <summary>
    /// StartNewGame is handed to the start panel as a callback, so play begins only when that panel
    /// calls it.
    /// </summary>
    private void Start()
    {
        HostageManagerReference.Initial();
        AllWaitingEnemyBase = new List<EnemyBase>()
        {
            new EnemyBase(EnemyType.复读机),
            new EnemyBase(EnemyType.小粉红),
            new EnemyBase(EnemyType.福尔摩星),
            new EnemyBase(EnemyType.老油条),
            new EnemyBase(EnemyType.黑帮老大),
        };
        UIManager.Instance.NewGameStartSetPanelReference.StartNewGameSet(StartNewGame);

    }
    #region 游戏生命周期管理

    private void StartNewGame()
    {
        NeedCheckEndGame = false;
        for (int i = 0; i < _needActiveAfterNewGameStartPanel.Length; i++)
        {
            _needActiveAfterNewGameStartPanel[i].SetActive(true);
        }
        StartNewPhase();
    }

    private void _UI_DisableAllDialogueHolder()
    {
        UIManager.Instance.EnemyDialogueGO.SetActive(false);
        UIManager.Instance.Hostage1DialogueHolder.SetActive(false);
        UIManager.Instance.Hostage2DialogueHolder.SetActive(false);
        UIManager.Instance.Hostage3DialogueHolder.SetActive(false);
        UIManager.Instance.BossDialogueGO.SetActive(false);
    }
    
    //开始一场比赛，新的敌人，不回则清空
    public void StartNewPhase()
    {
        _UI_DisableAllDialogueHolder();
        NeedElapseTime = false;
        // Banks the finished phase's chips before they are reset to 10 below. The final tally adds
        // the last phase's chips itself, because no StartNewPhase follows it.
        PlayerBehaviourReference.PlayerTotalChipCount += PlayerBehaviourReference.PlayerCurrentPhaseChipCount;
        PlayerThisPhaseChooseToCoopList.Clear();
        // Set to -1 so that the coroutine's increment makes the first turn 0.
        CurrentTurnCount = -1;
        
        // Both branches increment; the split only changes the log message.
        if (CurrentPhaseCount == -1)
        {
            CurrentPhaseCount++;
            Debug.LogFormat("当前Phase从-1加到了0，是一次全新游戏，");
        }
        else
        {
            CurrentPhaseCount++;
            Debug.Log("当前Phase是： " + CurrentPhaseCount);
        }

        //更新筹码值
        PlayerBehaviourReference.PlayerCurrentPhaseChipCount = 10;
        //随机抽出并设定一个新的敌人
        ChooseANewEnemy();
        StartNewTurn();
    }

    //开始一个新回合，说是新回合，其实就是开始一轮Boss进攻+重置场景
    public void StartNewTurn()
    {
        StartCoroutine(StartNewTurnCoroutine());
        
    }

    private IEnumerator StartNewTurnCoroutine()
    {
        _UI_DisableAllDialogueHolder();
        UIManager.Instance.BossDialogueGO.SetActive(false);
        UIManager.Instance.TimeCounterTime = 0;
        UIManager.Instance.PlayerChooseToCoopButtonGO.SetActive(false);
        UIManager.Instance.PlayerChooseToDeceiveButtonGO.SetActive(false);
        //同步数值UI
        UIManager.Instance.PlayerChipCountText.text = PlayerBehaviourReference.PlayerCurrentPhaseChipCount.ToString();
        UIManager.Instance.EnemyChipCountText.text = CurrentEnemyReference.CurrentEnemyChipCount.ToString();
        UIManager.Instance.PlayerChipContainer.ShowChips(PlayerBehaviourReference.PlayerCurrentPhaseChipCount);
        UIManager.Instance.EnemyChipContainer.ShowChips(CurrentEnemyReference.CurrentEnemyChipCount);
        // Turns 0 to 4 are played; reaching 5 ends the phase instead of starting another turn.
        CurrentTurnCount++;
        // Only the very first turn of the game is flagged; UpdateTimeCounter receives the flag.
        if (CurrentPhaseCount == 0&&CurrentTurnCount==0)
        {
            Debug.Log("第一次的时间是20s");
            _isFirstTurn = true;
        }
        else
        {
            _isFirstTurn = false;
        }
        
        //如果完成了5轮，就不再应该进入下一轮的开始，而是该进入玩家失败/成功的阶段了；
        if (CurrentTurnCount == 5)
        {
            _AudioSource.Pause();
            NeedCheckEndGame = true;
            Debug.Log("完成了5回合，进入下一轮");
            //进行玩家失败/成功的判定
            if (PlayerBehaviourReference.PlayerCurrentPhaseChipCount < CurrentEnemyReference.CurrentEnemyChipCount)
            {
                Debug.Log("玩家输掉了这一回合");
                PlayerLoseThisPhase();
            }
            else
            {
                PlayerWinThisPhase();
            }
        }
        else
        {
            Debug.Log("现在是第"+CurrentTurnCount+"回合");
            //Boss进攻
            //1、生成boss及其说话（决定敌人是否说话，以及是否欺骗为）
            ThisTurnEnemyTellTruth = CurrentEnemyReference.EnemyChooseAction();
            // The pauses let the opponent's claim and then the hostages' reaction show before the
            // buttons appear.
            yield return new WaitForSeconds(2f);

            //2、场内显示人质的反馈,插一个回复的语言
            HostageManagerReference.HostageComment(ThisTurnEnemyTellTruth);
            yield return new WaitForSeconds(3f);
            //3、场内显示玩家的可选回复、开始倒计时
            //4、玩家选择回复
            UIManager.Instance.PlayerChooseToCoopButtonGO.SetActive(true);
            UIManager.Instance.PlayerChooseToDeceiveButtonGO.SetActive(true);
            UIManager.Instance.BeginUrge();
            _AudioSource.Play();
            NeedElapseTime = true;
        }

        
    }

    //取得一个新的对手
    private void ChooseANewEnemy()
    {
        // Removing the pick means no opponent repeats; five opponents cover phases 0 to 4.
        int index = Random.Range(0,AllWaitingEnemyBase.Count);
        Debug.Log("取得了一个敌人，敌人是" + AllWaitingEnemyBase[index].SelfEnemyType);
        switch (AllWaitingEnemyBase[index].SelfEnemyType)
        {
            case EnemyType.小粉红:
                EnemySpriteRenderer.sprite = 小粉红;
                break;
            case EnemyType.黑帮老大:
                EnemySpriteRenderer.sprite = 黑帮老大;
                break;
            case EnemyType.老油条:
                EnemySpriteRenderer.sprite = 老油条;
                break;
            case EnemyType.复读机:
                EnemySpriteRenderer.sprite = 复读机;
                break;
            case EnemyType.福尔摩星:
                EnemySpriteRenderer.sprite = 福尔摩星;
                break;
        }
        CurrentEnemyReference = AllWaitingEnemyBase[index];
        AllWaitingEnemyBase.RemoveAt(index);
    }

    //ui显示部分：玩家选择合作
    public void _Button_PlayerChooseCoop()
    {
        UIManager.Instance.EndUrge();
        _AudioSource.Pause();
        PlayerThisPhaseChooseToCoopList.Add(true);
        NeedElapseTime = false;
        UIManager.Instance.PlayerChooseToCoopButtonGO.SetActive(false);
        UIManager.Instance.PlayerChooseToDeceiveButtonGO.SetActive(false);
        // If both cooperate, each gains 2; if the opponent deceives a cooperating player, the
        // opponent gains 3.
        if (CurrentEnemyReference.ThisTurnChooseCoop)//如果敌人选择了合作
        {
            PlayerBehaviourReference.PlayerCurrentPhaseChipCount += 2;
            CurrentEnemyReference.CurrentEnemyChipCount += 2;
        }
        else
        {
            CurrentEnemyReference.CurrentEnemyChipCount += 3;
        }
        // StartNewTurn is passed as the callback that continues the turn chain.
        UIManager.Instance.ShowBossDialogue(true,CurrentEnemyReference.ThisTurnChooseCoop,StartNewTurn);
    }
    //ui显示部分：玩家选择欺骗
    public void _Button_PlayerChooseDeceive()
    {
        UIManager.Instance.EndUrge();
        _AudioSource.Pause();
        PlayerThisPhaseChooseToCoopList.Add(false);
        NeedElapseTime = false;
        UIManager.Instance.PlayerChooseToCoopButtonGO.SetActive(false);
        UIManager.Instance.PlayerChooseToDeceiveButtonGO.SetActive(false);
        // If the player deceives a cooperating opponent, the player gains 3; if both deceive, each
        // loses 2.
        if (CurrentEnemyReference.ThisTurnChooseCoop)
        {
            PlayerBehaviourReference.PlayerCurrentPhaseChipCount += 3;
        }
        else
        {
            PlayerBehaviourReference.PlayerCurrentPhaseChipCount -= 2;
            CurrentEnemyReference.CurrentEnemyChipCount -= 2;
        }
        UIManager.Instance.ShowBossDialogue(false,CurrentEnemyReference.ThisTurnChooseCoop,StartNewTurn);
    }
    

    
    //当玩家输掉时，考虑人质的存活情况
    public void PlayerLoseThisPhase()
    {
        UIManager.Instance.EndUrge();
        StartCoroutine(PlayerLostThisPhaseCoroutine());
    }
    
    //当玩家输掉时
    private IEnumerator PlayerLostThisPhaseCoroutine()
    {
        _AudioSource.Pause();
        NeedElapseTime = false;
        // Removes a hostage up front; the result decides whether play continues only outside the
        // final tally.
        bool canContinueGame = HostageManagerReference.KillAHostage();
        CurrentEnemyReference.EnemyEndPhaseComment(false);
        
        yield return new WaitForSeconds(1.5f);
        HostageManagerReference.HostageLostComment();
        Debug.Log("Before2.5");
        //演出部分完成2.5s
        yield return new WaitForSeconds(2.5f);
        UIManager.Instance.BossDialogueGO.SetActive(true);
        UIManager.Instance.BossDialogueText.text = _bossLoseCommentList[Random.Range(0,_bossLoseCommentList.Count)];
        
        Debug.Log("After2.5");
        yield return new WaitForSeconds(1.5f);
        Debug.Log("BeforeCheckEnd");
        if (NeedCheckEndGame&&CurrentPhaseCount == 4)
        {
            Debug.Log("第四阶段结束了，结算");
            // Adds the unbanked chips from this phase. For example, 55 banked plus 16 gives 71,
            // which reaches 70 and loads WinScene.
            int totalP = PlayerBehaviourReference.PlayerTotalChipCount + PlayerBehaviourReference.PlayerCurrentPhaseChipCount;
            if (totalP >= 70)
            {
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"游戏结束了，你获得了"+totalP+"枚筹码","这些足够买下你的自由了","游戏结束"},()=>
                {
                    Debug.Log("########################################################");
                    SceneManager.LoadScene("WinScene");
                },false);
            }
            else
            {
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"游戏结束了，你获得了"+totalP+"枚筹码","这些并不能买下你的自由","……","游戏结束"},()=>
                {
                    SceneManager.LoadScene("LoseScene");
                },false);
            }
        }
        else
        {
            Debug.Log("BeforeCheckContinune ：：： "+ canContinueGame);
            if (canContinueGame)
            {
                // StartNewPhase is the panel callback and moves on to the next opponent.
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"很不幸，你输掉了这一回合；","你将失去一位可怜的人质","……","现在开始下一轮游戏"},StartNewPhase,true);
            }
            else
            {
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"很不幸，你输掉了这一回合；","你将失去一位可怜的人质","……","人质已经死完了","你的游戏结束了"},()=>
                {
                    SceneManager.LoadScene("LoseScene");
                },false);
            }
        }
        
      
        
    }
    //当玩家赢了的时候
    public void PlayerWinThisPhase()
    {
        UIManager.Instance.EndUrge();
        StartCoroutine(PlayerWinThisPhaseCoroutine());
    }


    private IEnumerator PlayerWinThisPhaseCoroutine()
    {
        _AudioSource.Pause();
        NeedElapseTime = false;
        CurrentEnemyReference.EnemyEndPhaseComment(true);
        yield return new WaitForSeconds(1.5f);
        HostageManagerReference.HostageWinComment();
        yield return new WaitForSeconds(2.5f);
        UIManager.Instance.BossDialogueGO.SetActive(true);
        UIManager.Instance.BossDialogueText.text = _bossWinCommentList[Random.Range(0,_bossWinCommentList.Count)];
        
        yield return new WaitForSeconds(1.5f);
        if (NeedCheckEndGame&&CurrentPhaseCount == 4)
        {
            Debug.Log("第四阶段结束了，结算");
            int totalP = PlayerBehaviourReference.PlayerTotalChipCount + PlayerBehaviourReference.PlayerCurrentPhaseChipCount;
            if (totalP >= 70)
            {
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"游戏结束了，你获得了"+totalP+"枚筹码","这些足够买下你的自由了","游戏结束"},()=>
                {
                    Debug.Log("########################################################");
                    SceneManager.LoadScene("WinScene");
                },false);
            }
            else
            {
                UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"游戏结束了，你获得了"+totalP+"枚筹码","这些并不能买下你的自由","……","游戏结束"},()=>
                {
                    SceneManager.LoadScene("LoseScene");
                },false);
            }
        }
        else
        {
            // Continues to the next phase through StartNewPhase, the same as a loss that still
            // leaves hostages.
            UIManager.Instance.PlotPanelReference.ShowThisPanel(new List<string>{"你赢得了这一回合；","你需要累积至少70枚筹码才能离开这里","下一轮将会是另一位对手"},StartNewPhase,true);
           
        }
       
    }


    private bool _isFirstTurn = true;
    private void Update()
    {
        // Each frame, passes the timer flag, the frame time and PlayerLoseThisPhase as a callback
        // that UpdateTimeCounter may use to end the phase as a loss.
        UIManager.Instance.UpdateTimeCounter(NeedElapseTime,Time.deltaTime,PlayerLoseThisPhase,_isFirstTurn);
    }
    #endregion
}
