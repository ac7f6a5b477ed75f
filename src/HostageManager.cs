/*
 * Tracks three hostages, gives each a hidden hint accuracy, and writes their lines into dialogue
 * boxes held by UIManager.Instance. Initial shuffles the accuracies 0.15, 0.5 and 0.85 among the
 * hostages, and HostageComment uses them to decide whether each active hostage's verdict on the
 * enemy is right. HostageWinComment and HostageLostComment give each active hostage a different
 * line from a fixed pool. KillAHostage removes hostage 1 first, then hostage 2. The three IsActive
 * flags are the state that every public method checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HostageManager : MonoBehaviour
{
    //Hostage Obj
    public GameObject Hostage1_GO;
	/// <summary>
	/// Each IsActive flag decides whether that hostage speaks in the comment methods and whether
	/// KillAHostage may remove it.
	/// </summary>
	public bool Hostage1IsActive;

	public GameObject Hostage2_GO;
	public bool Hostage2IsActive;

	public GameObject Hostage3_GO;
	public bool Hostage3IsActive;

	public int CurrentActiveHostageCount;

	//Hostage Accuracy
	private float _hostage1Accuracy;
	/// <summary>
	/// Each holds the chance that the hostage's verdict matches the enemy. All three stay 0 until
	/// Initial runs, so before that a hostage is right only on a roll of exactly 0.
	/// </summary>
	private float _hostage2Accuracy;
	private float _hostage3Accuracy;

	/// <summary>
	/// The comment methods pick lines by index, so the win pool needs at least four entries and the
	/// lose pool at least six to match their index lists.
	/// </summary>
	private List<string> _HostageWinCommentList;
	private List<string> _HostageLoseCommentList;

	public HostageManager()
	{
		Hostage1IsActive = true;
		Hostage2IsActive = true;
		Hostage3IsActive = true;
		CurrentActiveHostageCount = 3;

		_HostageWinCommentList = new List<string>();
		_HostageWinCommentList.Add("耶！加油冲冲冲！");
		_HostageWinCommentList.Add("我们有救啦！不愧是你！!");
		_HostageWinCommentList.Add("你也太聪明了！太好了！");
		_HostageWinCommentList.Add("Wohoo！我们离逃出去又近了一步！");


		_HostageLoseCommentList = new List<string>();
        _HostageLoseCommentList.Add("这选得也太慢了，你的胆子也在赌桌上吗？纠结啥呢？？");
        _HostageLoseCommentList.Add("学到了谢谢。");
        _HostageLoseCommentList.Add("？");
        _HostageLoseCommentList.Add("你要不去转发两条小锦鲤再来吧？转鲈鱼都行。");
        _HostageLoseCommentList.Add("要不咱俩换换？");
        _HostageLoseCommentList.Add("...你还真挺有想法的。");

		
	}

    /// <summary>
    /// Must run before HostageComment, since it sets the accuracies that method reads.
    /// </summary>
    public void Initial()
	{
		GenerateAccuracy();
		Debug.Log("已经生成了准确度，1、2、3分别是 "+ _hostage1Accuracy+ _hostage2Accuracy+ _hostage3Accuracy);
    }


	private void GenerateAccuracy() 
	{
		// Integer Range excludes its upper bound, so result is 0, 1 or 2 and picks hostage 1's
		// accuracy. The coin flip then orders the other two values, giving six equally likely
		// assignments; for example, result 1 with flip 1 gives 0.5, 0.85, 0.15.
		int result = Random.Range(0,3);
		if( result == 0)
		{
			_hostage1Accuracy = 0.15f;
			if(Random.Range(0,2) == 0)
			{
				_hostage2Accuracy = 0.5f;
				_hostage3Accuracy = 0.85f;
			}
			else
			{
				_hostage2Accuracy = 0.85f;
				_hostage3Accuracy = 0.5f;
			}
		}
		
		if( result == 1)
		{
			_hostage1Accuracy = 0.5f;
			if(Random.Range(0,2) == 0)
			{
				_hostage2Accuracy = 0.15f;
				_hostage3Accuracy = 0.85f;
			}
			else
			{
				_hostage2Accuracy = 0.85f;
				_hostage3Accuracy = 0.15f;
			}
		}
		
		if( result == 2)
		{
			_hostage1Accuracy = 0.85f;
			if(Random.Range(0,2) == 0)
			{
				_hostage2Accuracy = 0.15f;
				_hostage3Accuracy = 0.5f;
			}
			else
			{
				_hostage2Accuracy = 0.5f;
				_hostage3Accuracy = 0.15f;
			}
		}
	}


	/// <summary>
	/// For each active hostage, rolls a float from 0 to 1 and counts the hint as accurate when the
	/// roll is at or below that hostage's accuracy. An accurate hint states the enemy's real
	/// truthfulness; an inaccurate one states the opposite.
	/// </summary>
	public void HostageComment(bool enemyTellTruth)
	{
		if (Hostage1IsActive)
		{
			UIManager.Instance.Hostage1DialogueHolder.SetActive(true);
			var randomvalue = Random.Range(0f,1f);
			var shouldTellTruth = randomvalue <= _hostage1Accuracy;
			Debug.Log(randomvalue + "Hostage1给出的信息准确吗 +" + shouldTellTruth);

            // For example, accuracy 0.85 with a roll of 0.9 makes the hint inaccurate, so when the
            // enemy told the truth the box shows the lie verdict.
            if (enemyTellTruth)
            {
				UIManager.Instance.Hostage1Text.text = shouldTellTruth?"他说的是真话":"他说的是假话" ;
            }
            else
            {
				UIManager.Instance.Hostage1Text.text = shouldTellTruth?"他说的是假话":"他说的是真话" ;
            }
		}
		if(Hostage2IsActive)
		{
			UIManager.Instance.Hostage2DialogueHolder.SetActive(true);
			var randomvalue = Random.Range(0f,1f);
			var shouldTellTruth = randomvalue <= _hostage2Accuracy;
			Debug.Log(randomvalue + "Hostage2给出的信息准确吗 +" + shouldTellTruth);
			
			
			if (enemyTellTruth)
            {
				UIManager.Instance.Hostage2Text.text = shouldTellTruth?"他说的是真话":"他说的是假话" ;
            }
            else
            {
				UIManager.Instance.Hostage2Text.text = shouldTellTruth?"他说的是假话":"他说的是真话" ;
            }
		}
        if(Hostage3IsActive)
		{
			UIManager.Instance.Hostage3DialogueHolder.SetActive(true);
			var randomvalue = Random.Range(0f,1f);
			var shouldTellTruth = randomvalue <= _hostage3Accuracy;
			Debug.Log(randomvalue + "Hostage3给出的信息准确吗 +" + shouldTellTruth);
            if (enemyTellTruth)
            {
				UIManager.Instance.Hostage3Text.text = shouldTellTruth?"他说的是真话":"他说的是假话" ;
            }
            else
            {
				UIManager.Instance.Hostage3Text.text = shouldTellTruth?"他说的是假话":"他说的是真话" ;
            }
		}
	}






















	/// <summary>
	/// Draws an index from 0 to 5 for each active hostage and removes it, so no two hostages repeat
	/// a line. Three draws from six values never empty the pool.
	/// </summary>
	public void HostageLostComment()
	{
		//选择人质发表评论了，先看看存活几个人
		List<int> TargetNumList = new List<int>(){ 0,1,2,3,4,5};
		if(Hostage1IsActive)
		{

			UIManager.Instance.Hostage1DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage1Text.text = _HostageLoseCommentList[randomvalue];
			// Remove takes the drawn value, not its position, which matches here because the value
			// was read from the list itself.
			TargetNumList.Remove(randomvalue);
			
		}
		if(Hostage2IsActive)
		{
			UIManager.Instance.Hostage2DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage2Text.text = _HostageLoseCommentList[randomvalue];
			TargetNumList.Remove(randomvalue);
			
		}
        if(Hostage3IsActive)
		{
			UIManager.Instance.Hostage3DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage3Text.text = _HostageLoseCommentList[randomvalue];
			TargetNumList.Remove(randomvalue);
		
		}
	}





	/// <summary>
	/// Works like HostageLostComment but uses the four win lines, so after three draws one index is
	/// still left.
	/// </summary>
	public void HostageWinComment()
	{
		//选择人质发表评论了，先看看存活几个人
		List<int> TargetNumList = new List<int>();

		TargetNumList.Add(0);
		TargetNumList.Add(1);
		TargetNumList.Add(2);
		TargetNumList.Add(3);

		if(Hostage1IsActive)
		{

			UIManager.Instance.Hostage1DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage1Text.text = _HostageWinCommentList[randomvalue];
			TargetNumList.Remove(randomvalue);
			
		}
		if(Hostage2IsActive)
		{
			UIManager.Instance.Hostage2DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage2Text.text = _HostageWinCommentList[randomvalue];
			TargetNumList.Remove(randomvalue);
			
		}
        if(Hostage3IsActive)
		{
			UIManager.Instance.Hostage3DialogueHolder.SetActive(true);
			var randomvalue = TargetNumList[Random.Range(0,TargetNumList.Count)];
			UIManager.Instance.Hostage3Text.text = _HostageWinCommentList[randomvalue];
			TargetNumList.Remove(randomvalue);
		
		}
		
	}

	/// <summary>
	/// Hides the removed hostage's object and dialogue box and returns true. When only hostage 3
	/// remains it returns false and changes nothing; when none remain it returns true.
	/// </summary>
	public bool KillAHostage()
	{
		//杀死一个人质
        if (Hostage1IsActive)
        {
			Hostage1IsActive = false;
			Hostage1_GO.SetActive(false);
			UIManager.Instance.Hostage1DialogueHolder.SetActive(false);
			return true;
        }
        else
        {
            if (Hostage2IsActive)
            {
				Hostage2IsActive = false;
				Hostage2_GO.SetActive(false);
				UIManager.Instance.Hostage2DialogueHolder.SetActive(false);
				return true;
            }
            else
            {
                if (Hostage3IsActive)
                {
					return false;
                }
                else
                {
					return true;
                }
            }
        }

	}
	
}
