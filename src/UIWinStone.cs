/*
 * Drives a stone gamble window with five digit grids. Clicking the gamble button charges the price
 * of the next attempt from the Godwealth table, requests the result, then spins each grid to one
 * digit of the winnings. Each grid counts down as it finishes, and after the last one the stored
 * diamond change is applied and broadcast and the labels refresh. Update separately counts down
 * the activity's remaining time and disables the button when it ends.
 */
using UnityEngine;

public class UIWinStone : UIWin
{
	private const int LuckGridNum = 5;
	private LuckyGrid[] arrayLuckGrid = new LuckyGrid[5];
	private GameObject goGambleBnt;
	/// <summary>
	/// Grids still spinning; set to five for each gamble and decremented by OnLuckyFinish.
	/// </summary>
	private int luckyFinished;
	private UILabel labelTime;
	private UILabel labelRemainedStone;
	private UILabel labelRemainChance;
	private UILabel labelGambleStone;
	private float remainedSeconds;
	private int remainedSecondsInteger;
	private GameObject goHelp;
	/// <summary>
	/// Old and new diamond counts captured by OnStoneWillChange and applied in ChangeStoneNum after
	/// the spin.
	/// </summary>
	private int stoneOldNum;
	private int stoneNewNum;
	/// <summary>
	/// Row count of the Godwealth table, used as the number of gambles allowed.
	/// </summary>
	private int MaxGambleTime;

	protected override void OnInit()
	{
		base.OnInit();
		InitItem();

		// Paired with the removal in OnDestroy.
		CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, OnStoneChanged);
	}

	void OnDestroy()
	{
		CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, OnStoneChanged);
	}

	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		ResetGamble();
		UpdateDisplay();
	}

	void ResetGamble()
	{
		for (int i = 0; i < arrayLuckGrid.Length; i++) {
			arrayLuckGrid[i].Reset();
		}
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	void InitItem()
	{
		for (int i = 0; i < arrayLuckGrid.Length; i++) {
			// Grid paths are numbered from 1, so index 0 finds Grid1.
			arrayLuckGrid[i] = transform.Find(string.Format("LuckyList/List/Grid{0}", i + 1)).GetComponent<LuckyGrid>();
		}
		goGambleBnt = transform.Find("GambleBnt").gameObject;
		labelTime = transform.Find("ActiveFinishTime/value").GetComponent<UILabel>();
		labelRemainedStone = transform.Find("RemainStoneNum/value").GetComponent<UILabel>();
		labelRemainChance = transform.Find("RemainChance/value").GetComponent<UILabel>();
		labelGambleStone = transform.Find("GambleBnt/num").GetComponent<UILabel>();
		goHelp = transform.Find("Helper").gameObject;

		UIEventListener.Get(goGambleBnt).onClick = OnBeginGamble;
		UIEventListener.Get(transform.Find("BntClose").gameObject).onClick = delegate(GameObject go) {UIManager.Instance().CloseWindow(this);};
		UIEventListener.Get(transform.Find("BtnCharge").gameObject).onClick = delegate(GameObject go) {UIManager.Instance().OpenWindow(WinID.UICharge);};
		UIEventListener.Get(transform.Find("BntInfo").gameObject).onClick = delegate(GameObject go) {goHelp.GetComponent<WinItem>().Open (this);};
		UIEventListener.Get(transform.Find("Helper/Close").gameObject).onClick = delegate(GameObject go) {goHelp.SetActive(false);};

		MaxGambleTime = Config.instance.GetTable(Config.Table.Godwealth).Count;
	}

	void OnBeginGamble(GameObject go)
	{
		if (!Utils.Instance.CheckCDTime(go, 3f)) {
			return;
		}
		// The price row is the attempt number, so after 2 gambles row 3 is read.
		int amount = GetGambleStoneNum(MonoSingleton<ActiveRewardData>.instance.gambledTime + 1);
		if (MonoSingleton<CPlayerDataManger>.instance.CostDiamond(amount) < 0) {
			return;//stone shortage
		}
		// Hooks OnStoneWillChange so the counts it records can be applied by ChangeStoneNum, which
		// clears this hook.
		MonoSingleton<CPlayerDataManger>.instance.actionWillAddDiamond = OnStoneWillChange;
		MonoSingleton<ActiveRewardData>.instance.RequestWinStoneGamble(delegate() {
			luckyFinished = LuckGridNum;
			if (MonoSingleton<ActiveRewardData>.instance.stoneIncome.ToString().Length > LuckGridNum) {
				Debug.LogError ("stone num is too big to display");
				return;
			}
			// Digits are right-aligned with leading zeros: an income of 372 gives 0,0,3,7,2.
			int[] arrayNumInt = new int[LuckGridNum];
			string numString = MonoSingleton<ActiveRewardData>.instance.stoneIncome.ToString();
			for (int i = 0; i < arrayNumInt.Length; i++) {
				if (i >= numString.Length) {
					break;
				}
				arrayNumInt[arrayNumInt.Length - i - 1] = int.Parse(numString[numString.Length - i - 1].ToString());
			}
			for (int i = 0; i < arrayLuckGrid.Length; i++) {
				// The first two arguments shrink from left to right: grid 0 gets 1.2 and 60, grid
				// 4 gets 0.4 and 20.
				arrayLuckGrid[i].Run((arrayLuckGrid.Length - i + 1) * 0.2f, (arrayLuckGrid.Length - i + 1) * 10, arrayNumInt[i], OnLuckyFinish);
			}
			// The button stays off until OnLuckyFinish re-enables it, and then only if attempts
			// remain.
			Utils.SetButtonEanble (goGambleBnt, false);
		});
	}

	void OnStoneWillChange(int oldNum, int newNum)
	{
		stoneOldNum = oldNum;
		stoneNewNum = newNum;
	}

	void ChangeStoneNum()
	{
		Utils.PlayNumAddEffect(BagGoods.GetItemNameByID(ZiYuanType.EN_ZY_DIAMOND), stoneNewNum, stoneOldNum);
		MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond = stoneNewNum;
		CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo);
		// Clearing the hook ends this gamble's capture.
		MonoSingleton<CPlayerDataManger>.instance.actionWillAddDiamond = null;
	}

	void OnLuckyFinish()
	{
		luckyFinished--;
		// Only the last grid to finish triggers the update.
		if (luckyFinished == 0) {
			if (MonoSingleton<ActiveRewardData>.instance.gambledTime < MaxGambleTime) {
				Utils.SetButtonEanble (goGambleBnt, true);
			}
			ChangeStoneNum ();
			UpdateDisplay();
		}
	}

	void UpdateDisplay()
	{
		UpdateGamble();
		UpdateActiveTime();
	}

	void UpdateGamble()
	{
		labelRemainedStone.text = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond.ToString();
		// With 10 rows and 3 gambles used, the next price comes from row 4 and 7 chances remain.
		if (MonoSingleton<ActiveRewardData>.instance.gambledTime < MaxGambleTime) {
			int amount = GetGambleStoneNum(MonoSingleton<ActiveRewardData>.instance.gambledTime + 1);
			labelGambleStone.text = amount.ToString();
			labelRemainChance.text = string.Format("{0}", MaxGambleTime - MonoSingleton<ActiveRewardData>.instance.gambledTime);
		} else {
			labelRemainChance.text = "0";
			labelGambleStone.text = GetGambleStoneNum(MaxGambleTime).ToString();//all already gambled time with same max price
			Utils.SetButtonEanble(goGambleBnt, false);
		}
	}

	void UpdateActiveTime()
	{
		remainedSeconds = MonoSingleton<ActiveRewardData>.instance.GetStoneRemainedTime();
		CheckActiveTime();
	}

	void CheckActiveTime()
	{
		// Exact zero is reached either from the data or from Update's clamp.
		if (remainedSeconds == 0) {
			labelTime.text = Config.instance.GetTextById(36943);
			Utils.SetButtonEanble(goGambleBnt, false);
		}
	}

	int GetGambleStoneNum(int id)
	{
		return Config.instance.GetColumn<int>(Config.Table.Godwealth, id, PID.Number, 0);
	}

	/// <summary>
	/// Also fires for the broadcast that ChangeStoneNum sends.
	/// </summary>
	void OnStoneChanged(object o)
	{
		labelRemainedStone.text = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond.ToString();
	}

	void Update()
	{
		if (remainedSeconds > 0) {
			remainedSeconds -= Time.deltaTime;
			if (remainedSeconds <= 0) {
				remainedSeconds = 0;
				CheckActiveTime();
			}
			// The label text is rebuilt only when the whole-second count changes; 90061 seconds
			// split into 1 day, 1 hour, 1 minute and 1 second.
			if (remainedSecondsInteger != (int)remainedSeconds) {
				remainedSecondsInteger = (int)remainedSeconds;
				System.TimeSpan ts = new System.TimeSpan(0, 0, remainedSecondsInteger);
				if (labelTime == null)
					return;
				labelTime.text = string.Format(Config.instance.GetTextById(38315), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
			}
		}
	}
}
