/*
 * Draws the gold and distance totals from Info as rows of digit objects, optionally counting them
 * up over time. Each frame, Update either steps CurrentGold and CurrentDistance toward Info's
 * values or copies them directly. It then hides every pooled digit and redraws both numbers under
 * their start positions. Digits are pooled per value 0–9. Hidden clones are reused before new
 * copies of PauseNumbers are instantiated. event_ShowNumberFinished is raised when the distance
 * count reaches its target.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void delegate_ShowNumberInAddWayFinished();

public class PauseMenu : MonoBehaviour
{
	public Statistics3d Info;
	public Player PlayerIns;

	public GameObject ScoreStartPosition;
	public GameObject DistanceStartPosition;
	public GameObject GoldStartPosition;
	public GameObject[] PauseNumbers;

	public float NumberWidth;
	public float NumberHeight;
	public float NumberInterval;

	public bool ShowNumberInAddWay;

	public int CurrentScore;
	public int CurrentDistance;
	public int CurrentGold;
	
	/// <summary>
	/// Holds ten pools, where index i holds clones of PauseNumbers[i], so PauseNumbers needs an
	/// entry for each digit 0 to 9.
	/// </summary>
	private List<NumberList> CurrentNumbers;
	
	public event delegate_ShowNumberInAddWayFinished event_ShowNumberFinished;

	// Use this for initialization
	void Start ()
	{
		InitNumber();
	}
	
	void InitNumber()
	{
		CurrentNumbers = new List<NumberList>();
		for (int i=0; i<10; i++) {
			CurrentNumbers.Add(new NumberList());
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (ShowNumberInAddWay) {
			if (CurrentGold < Info.CurrentGoldCount) {
				// The rate is half the target per second, clamped to 1000–2500. For example, 3000
				// gold counts 1500 per second and takes about two seconds. A frame shorter than 1
				// ms adds 0 after the int cast.
				int countPerSecond = Mathf.Clamp(Info.CurrentGoldCount/2, 1000, 2500);
				CurrentGold += (int) (Time.deltaTime * countPerSecond);
				if (CurrentGold >= Info.CurrentGoldCount) {
					CurrentGold = Info.CurrentGoldCount;
				}
			}

			if (CurrentDistance < Info.CurrentMeter) {
				int countPerSecond = Mathf.Clamp(Info.CurrentMeter/2, 1000, 2500);
				CurrentDistance += (int) (Time.deltaTime*countPerSecond);
				if (CurrentDistance >= Info.CurrentMeter) {
					CurrentDistance = Info.CurrentMeter;
					// The event is raised only on the frame distance catches up inside this
					// branch, and the gold count plays no part in it.
					if (event_ShowNumberFinished != null) {
						event_ShowNumberFinished();
					}
				}
			}
		} else {
			// Without the count-up, the totals are shown at once and the finished event is never
			// raised.
			CurrentGold = Info.CurrentGoldCount;
			CurrentDistance = Info.CurrentMeter;
		}

		// Every digit is hidden first, so clones not used this frame, such as extra digits after a
		// number gets shorter, stay hidden.
		ClearCurrentNumbers();
		DrawNumbers(CurrentGold, 0, 0, GoldStartPosition);
		DrawNumbers(CurrentDistance, 0, 0, DistanceStartPosition);
	}
	
	private void ClearCurrentNumbers()
	{
		// This builds the pools if Update runs before Start has.
		if(CurrentNumbers == null)
        {
            InitNumber();
        }
		
		foreach(NumberList CurrentList in CurrentNumbers)
		{
			foreach(GameObject StatsicNumberGo in CurrentList.Numbers)
			{
				StatsicNumberGo.active = false;
			}
		}
	}
	
	private GameObject GetNumberGameObject(int i)
	{
		GameObject StatsicNumberGo = null;
		NumberList StaticNumberList = CurrentNumbers[i];
		if (StaticNumberList.Numbers.Count >0) {
			foreach(GameObject GoTemp in StaticNumberList.Numbers)
			{
				// A repeated digit, such as the second 5 in 55, skips the clone already activated
				// for the first one and takes another clone or a new one.
				if (GoTemp.active == false) {
					StatsicNumberGo = GoTemp;
					StatsicNumberGo.active = true;
					break;
				}
			}
		}
		
		if (StatsicNumberGo == null) {
			StatsicNumberGo = (GameObject)GameObject.Instantiate(PauseNumbers[i]);
			StaticNumberList.Numbers.Add(StatsicNumberGo);
		}
		return StatsicNumberGo;
	}

	// 获取一个数字在屏幕上所占用的长度
	private float GetNumberWidth(int number)
	{
		int digits = number.ToString().Length;
		// For example, 1234 with NumberWidth 1 and NumberInterval 0.2 gives 4 + 3 × 0.2 = 4.6.
		return NumberWidth*digits + (digits-1)*NumberInterval;
	}
	
	private void DrawNumbers(int number, float startx, float starty, GameObject goparent)
	{
		if(CurrentNumbers == null)
        {
            InitNumber();
        }
		
		List<int> numbers = CommonFuns.GetNumbers(number);
		float length = GetNumberWidth(number);
		
		// Shifts the start left by a quarter of the width; each digit then starts NumberWidth plus
		// NumberInterval after the one before, as GetNumberWidth counts.
		startx -= length/4;
		for(int i=0; i<numbers.Count; i++)
        {
            GameObject NumObject = GetNumberGameObject(numbers[i]);
			// Digits are reparented on every draw, because a pooled clone may last have been used
			// under a different start position.
			NumObject.transform.parent = goparent.transform;
			NumObject.transform.localScale = new Vector3(NumberWidth, NumberHeight, 0.0001f);
			Vector3 pos = NumObject.transform.localPosition;
			pos.x = startx + i*(NumberWidth+NumberInterval);
			pos.y = starty;
			pos.z = 0f;
			NumObject.transform.localPosition = pos;
			NumObject.transform.localEulerAngles = Vector3.zero;
        }
	}
	
	/// <summary>
	/// 清除状态（把数字的位置初始化）
	/// </summary>
	public void ClearState()
	{
		for(int i=0; i< CurrentNumbers.Count; i++)
		{
			NumberList CurrentList = CurrentNumbers[i];
			for(int j=0; j<CurrentList.Numbers.Count; j++)
			{
				GameObject NumObject = CurrentList.Numbers[j];
				// Unlike ClearCurrentNumbers, this also moves each digit far off to -1000 before
				// deactivating it and its children.
				NumObject.transform.position = new Vector3(-1000, -1000, -1000);
				NumObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Groups the clones of one digit value.
	/// </summary>
	private class NumberList
	{
		public List<GameObject> Numbers;
		public NumberList()
		{
			Numbers = new List<GameObject>();
		}
	}
}
