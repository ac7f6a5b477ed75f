/*
 * Shows chip stacks as a fixed row of sprite renderers and defines each opponent's rules in a
 * repeated cooperate-or-deceive game. ChipContainer turns a chip count into how many renderers are
 * enabled. EnemyBase takes an EnemyType, which sets how likely the opponent is to state its real
 * choice. Each turn, EnemyChooseAction picks cooperation from the player's earlier choices in
 * GameManager, rolls for honesty and sends the claimed choice to UIManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChipContainer : MonoBehaviour
{
    /// <summary>
    /// Renderers in display order; chip i is drawn by element i, so the list length caps how many
    /// chips can show.
    /// </summary>
    [SerializeField]public List<SpriteRenderer> SelfChipSpriteRendererList;
    private void Awake()
    {
    }
    /// <summary>
    /// Hides every renderer; ShowChips calls this first so that a lower count hides leftover chips.
    /// </summary>
    public void ClearChips()
    {
        for (int i = 0; i < SelfChipSpriteRendererList.Count; i++)
        {
            SelfChipSpriteRendererList[i].enabled = false;
        }
        
    }
    /// <summary>
    /// Enables the first chipCount renderers, clamped to the list. For example, 12 chips with 10
    /// renderers shows 10, and a zero or negative count shows none.
    /// </summary>
    public void ShowChips(int chipCount)
    {
        ClearChips();
        for (int i = 0; i < chipCount && i < SelfChipSpriteRendererList.Count; i++)
        {
            SelfChipSpriteRendererList[i].enabled = true;
        }
    }
}
/// <summary>
/// One opponent's type, honesty rate, chip count and hidden choice for this turn. GameManager reads
/// ThisTurnChooseCoop to settle payoffs after the player picks.
/// </summary>
public class EnemyBase
{
    //初始化的属性
    public EnemyType SelfEnemyType;
    
    //临时属性
    public bool ThisTurnChooseCoop = false;
    /// <summary>
    /// Chance, from 0 to 1, that the opponent states its real choice.
    /// </summary>
    public float SelfAccuracy;

    /// <summary>
    /// Opponent's chips for the phase; starts at 10 and GameManager's payoff rules change it.
    /// </summary>
    public int CurrentEnemyChipCount = 10;
    

    /// <summary>
    /// Sets accuracy per type; any value outside the five listed types throws, so a new enum member
    /// needs a case here.
    /// </summary>
    public EnemyBase(EnemyType selfEnemyType)
    {
        SelfEnemyType = selfEnemyType;
       
        switch (selfEnemyType)
        {
            case EnemyType.小粉红:
                SelfAccuracy = 1;
                break;
            case EnemyType.黑帮老大:
                SelfAccuracy = 0.5f;
                break;
            case EnemyType.老油条:
                SelfAccuracy = 0.3f;
                break;
            case EnemyType.复读机:
                SelfAccuracy = 0.7f;
                break;
            case EnemyType.福尔摩星:
                SelfAccuracy = 0.4f;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(selfEnemyType), selfEnemyType, null);
        }
    }

    /// <summary>
    /// Writes a closing line chosen by type and outcome; 小粉红 says the same line whether the player
    /// won or lost.
    /// </summary>
    public void EnemyEndPhaseComment(bool PlayerWin)
    {
        UIManager.Instance.EnemyDialogueGO.SetActive(true);
        switch (SelfEnemyType)
        {
            case EnemyType.小粉红:
                UIManager.Instance.EnemyDialogueText.text = "..我从来没有想过骗你，我以为你会想一起逃出去。";
                break;
            case EnemyType.黑帮老大:
                UIManager.Instance.EnemyDialogueText.text = PlayerWin?"你等着。":"我不是白当大哥的。给你一个优先报名做我小弟的机会。";
                break;
            case EnemyType.老油条:
                UIManager.Instance.EnemyDialogueText.text = PlayerWin?"啧。":"想玩过我？你还年轻了点。";
                break;
            case EnemyType.复读机:
                UIManager.Instance.EnemyDialogueText.text = PlayerWin?"不过究竟是你赢了我 还是 我赢了你呢？":"嘻嘻。真菜。";

                break;
            case EnemyType.福尔摩星:
                UIManager.Instance.EnemyDialogueText.text = PlayerWin?"呵呵 只是出了一点小差错而已。":"不过如此。";
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    //如下是敌人AI的行动方式；  
    //返回值：决定敌人是否诚实
    public bool EnemyChooseAction()
    {
            //随后更新UI,如果要欺骗，就显示相反的UI
            switch (SelfEnemyType)
            {
                case EnemyType.小粉红:
                    ThisTurnChooseCoop = true;
                    break;
                // Cooperates only while every recorded player choice this phase is cooperation.
                // One deception makes it deceive for the rest of the phase, because the list is
                // cleared only when a new phase starts.
                case EnemyType.黑帮老大:
                    ThisTurnChooseCoop = true;
                    for (int i = 0; i < GameManager.Instance.PlayerThisPhaseChooseToCoopList.Count; i++)
                    {
                        if (GameManager.Instance.PlayerThisPhaseChooseToCoopList[i] == false)
                        {
                            ThisTurnChooseCoop = false;
                        }
                    }
                    break;
                case EnemyType.老油条:
                    ThisTurnChooseCoop = false;
                    break;
                // Cooperates on turn 0, then copies the player's previous choice. The list holds
                // one entry per answered turn, so turn 3 reads index 2.
                case EnemyType.复读机:
                    if (GameManager.Instance.CurrentTurnCount == 0)
                    {
                        ThisTurnChooseCoop = true;
                    }
                    else
                    {
                        ThisTurnChooseCoop = GameManager.Instance.PlayerThisPhaseChooseToCoopList[GameManager.Instance.CurrentTurnCount - 1];
                    }

                    break;
                // Cooperates on turn 0. If the player cooperated on turn 0, it deceives on every
                // later turn; otherwise it copies the player's previous choice.
                case EnemyType.福尔摩星:
                    if (GameManager.Instance.CurrentTurnCount == 0)
                    {
                        ThisTurnChooseCoop = true;
                    }
                    else
                    {
                        if (GameManager.Instance.PlayerThisPhaseChooseToCoopList[0])//如果玩家第一回合选择合作
                        {
                            ThisTurnChooseCoop = false;
                        }
                        else
                        {
                            ThisTurnChooseCoop = GameManager.Instance.PlayerThisPhaseChooseToCoopList[GameManager.Instance.CurrentTurnCount - 1];
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            //基于区间判断是否诚实
            bool tellTruth = UnityEngine.Random.Range(0f, 1f) <= SelfAccuracy;

            //通知UI
            UIManager.Instance.EnemyDialogueGO.SetActive(true);
            // ChangeEnemyUI works out the claim from the real choice and the roll. The returned
            // roll goes to GameManager, which passes it to HostageComment.
            ChangeEnemyUI(ThisTurnChooseCoop,tellTruth);
            Debug.Log("敌人选择的是合作吗？"+ThisTurnChooseCoop+" ;; 说的是真话吗？：" + tellTruth );
            return tellTruth;
    }

    /// <summary>
    /// Sends the claimed choice: the real choice when truthful, its opposite when lying. For
    /// example, a lying deceiver sends true, the same as an honest cooperator.
    /// </summary>
    public  void ChangeEnemyUI(bool ifCoop,bool tellTruth)
    {
        if (ifCoop)
        {
            if (tellTruth)
            {
                UIManager.Instance.ShowEnemyDialogue(true);
            }
            else
            {
                UIManager.Instance.ShowEnemyDialogue(false);
            }
        }
        else
        {
            if (tellTruth)
            {
                UIManager.Instance.ShowEnemyDialogue(false);
            }
            else
            {
                UIManager.Instance.ShowEnemyDialogue(true);
            }
        }
    }
    
    
}
