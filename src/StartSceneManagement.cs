/*
 * Drives the start menu: loading the game scene, quitting, and paging through the rules intro in
 * _introList. _Button_Intro opens the panel at the first line, and each _Button_IntroClick
 * advances one line. A click on the last line closes the panel instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class StartSceneManagement : MonoBehaviour
{
    public GameObject IntroPanelGO;
    public Text IntroText;
    List<string> _introList = new List<string>()
{
    "(游戏内也会有必要的提示)",
    "欢迎参加本次游戏，你将与不同的五个人进行五局比赛，每局比赛需进行五轮选择。",
    "每局比赛开始时双方拥有10个初始筹码，只有五局结束后拥有至少70个筹码的人..可以离开这里？？",
    "主办方会为每轮博弈提供4枚筹码，双方需在时限内选择合作或独吞。选择独吞者需交出一枚筹码。",
    "若双方都选择独吞，除交出的筹码外，双方均额外扣除一枚筹码。",
    "若一方选择独吞，一方选择合作，则独吞方赢得提供的4枚筹码。",
    "若双方都选择合作，则双方各获得两枚筹码。",
    "五名对手也许会说谎，也许不会说谎。",
    "有三个人将自己的性命寄托在了你的身上，他们会告诉你对方采取的行动。",
    "不过三人说真话的概率..只有85%、50%、15%。请谨慎判断。",
    "你每输掉一局比赛，便会失去一名人质。失去所有人质，直接判为游戏失败。",
    "福利：若一局游戏结束，筹码数相同，后手玩家获胜。",
    "请在以赢得每轮博弈为目标的同时，尽可能赚取筹码赢得游戏吧。",
};
    int _introCurrentIndex;
    public void _Button_StartGame()
    {

        // The scene is loaded by name, so a scene called "000" must be in the build's scene list.
        SceneManager.LoadScene("000");
    }

    public void _Button_Intro()
    {
        IntroPanelGO.SetActive(true);
        _introCurrentIndex = 0;
        IntroText.text = _introList[_introCurrentIndex];
    }

    public void _Button_IntroClick()
    {
        // With 13 lines, the click at index 12 closes the panel instead of advancing, so the index
        // never passes the end of the list.
        if (_introCurrentIndex == _introList.Count - 1)
        {
            IntroPanelGO.SetActive(false);
            return;
        }
        _introCurrentIndex += 1;
        IntroText.text = _introList[_introCurrentIndex];
    }

    public void _Button_QuitGame()
    {
        Application.Quit();
    }

}
