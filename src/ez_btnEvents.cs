using UnityEngine;

/// <summary>
/// Button handlers that forward to SystemControl. Some also play a click sound or log an analytics
/// event through AndroidPlugins. Most go through the SystemControlIns field, but StartStoreInGame
/// and CloseGotoStoreForm also call SystemControl.Instance.
/// </summary>
public class ez_btnEvents : MonoBehaviour
{
	public SystemControl SystemControlIns;
	public UIButton btnStart;
	public AndroidPlugins AndroidPlugin;
	public MusicManager music;
	public GameObject JuanZhuBackLight;

	// Use this for initialization
	void Start ()
	{

	}
	
	public void StartGame()
	{
		SystemControlIns.DoStartGame();
	}
	
	public void StartStore()
	{
		music.PlayButtonClick();
		SystemControlIns.ShowShop();
	}

	public void StartStoreInGame()
	{
		// The store query form is hidden before the shop opens, so the two do not show together.
		SystemControl.Instance.HideQueryGotoStore();
		SystemControlIns.ShowShop();
	}
	
	public void CloseGotoStoreForm()
	{
		SystemControl.Instance.HideQueryGotoStore();
		// Declining the store query moves straight on to the revive query.
		SystemControl.Instance.QuereRevive();
	}
	
	public void StartStatics()
	{
	}
	
	public void StartAbout()
	{
	}
	
	public void StartHelp()
	{
	}
	
	public void StartPauseGame()
	{
		SystemControlIns.PauseGame();
	}
	
	public void PauseReturnMainmenu()
	{
		SystemControlIns.LoadMainMenu();
	}
	
	
	public void PauseResume()
	{
		SystemControlIns.ReturnGame();
	}
	
	
	public void PauseNewGame()
	{
		SystemControlIns.LoadNewGame();
	}
	
	
	public void Revive()
	{
		SystemControlIns.Revive();
	}
	
	public void CloseStore()
	{
		SystemControlIns.CloseShop();
	}
	
	
	public void GameFail()
	{
		SystemControlIns.GameFail();
	}
	
	
	public void GetMoney()
	{
		SystemControlIns.BuyGold();
		// This logs the same purchase as GetMoneyDirect but under a not-enough-gold label, so the
		// two entry paths can be told apart. The event is logged after BuyGold returns, with no
		// check of its result.
		AndroidPlugin.logEventData("NotEnoughGold_BuyGoldSucess","NotEnoughGold_BuyGoldSucess");
	}
	
	public void GetMoneyDirect()
	{
		SystemControlIns.BuyGold();
		AndroidPlugin.logEventData("JiFei_BuyGoldSucess","DirectBuyGoldSucess");
	}
	
	
	public void CloseMoneyTipForm()
	{
		SystemControlIns.CloseMoneyTipForm();
		// Closing the not-enough-gold form is logged as a failed purchase.
		AndroidPlugin.logEventData("NotEnoughGold_BuyGoldFail","NotEnoughGold_BuyGoldFail");
	}
	
	
	public void ShowBuyGoldDirectForm()
	{
		SystemControlIns.ShowBuyGoldDirectForm();
	}
	
	
	public void CloseBuyGoldDirectForm()
	{
		SystemControlIns.CloseBuyGoldDirectForm();
	}
	
	
	public void CloseHelp()
	{
		SystemControlIns.CloseHelp();
	}

	public void ShowHelp()
	{
		// Opening help, the level screen and the store plays a click sound, but closing them does
		// not.
		music.PlayButtonClick();
		SystemControlIns.ShowHelp();
	}

	public void CloseLevel()
	{
		SystemControlIns.CloseLevelUI();
	}

	public void ShowLevel()
	{
		music.PlayButtonClick();
		SystemControlIns.ShowLevelUI();
	}

	public void DoActiveGame()
    {
		SystemControlIns.DoActiveGame();
	}
	
	public void DoCancelActiveGame()
    {
		SystemControlIns.CancelGameActiveForm();
	}

	public void BuyDrag()
	{
		SystemControlIns.BuyDrag();
	}

	public void QQCenter()
	{
		SystemControlIns.QQCenter();
	}

	public void QQHighScore()
	{
		SystemControlIns.QQHighScore();
	}

	public void QueryExitGame()
	{
		SystemControlIns.QueryExitGame();
	}

	public void SendWeibo()
	{
		SystemControlIns.SendWeibo();
	}
}
