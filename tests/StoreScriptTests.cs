/*
 * Each test resets PlayerPrefs, rebuilds the scene through StoreScene with an optional saved
 * balance, taps buttons by name and then checks labels, active flags and PlayerPrefs. The row's
 * objects are looked up with the suffix _0, as in Title_0 and Plus_0. Get sees hidden objects too,
 * while Tap goes through GameObject.Find and so reaches only shown ones. Tests that tap the
 * store's buttons call Open, which taps BuyHeartYes first.
 */
using UnityEngine;
using Xunit;

// One class, run one test at a time: the scene and PlayerPrefs are static in the stand-ins.
public class StoreScriptTests
{
	static readonly string[] Panels={"Panel_StoreScreen","Panel_StorePromptScreen","Panel_CoinsPackageScreen","Panel_TransactionPromptScreen","Panel_TransactionFailedScreen"};

	GameObject root;

	/// <summary>
	/// Keys from an earlier test, such as TotalHearts, are cleared before the balance is set. A
	/// null leaves total_coin unset, and the tests then expect a balance of "0".
	/// </summary>
	void Load(int? coins)
	{
		PlayerPrefs.DeleteAll();
		if(coins!=null)
			PlayerPrefs.SetInt("total_coin",coins.Value);
		root=StoreScene.Load();
	}

	void Open(int? coins)
	{
		Load(coins);
		Tap("BuyHeartYes");
	}

	// Taps a shown button, as NGUI does.
	static void Tap(string button)
	{
		// Find skips any object that is inactive or has an inactive parent, so tapping a hidden
		// button gets null here and the test throws.
		GameObject.Find(button).SendMessage("OnClick");
	}

	// Any object under UI Root, shown or not.
	GameObject Get(string name,Transform parent=null)
	{
		// Searches depth first under UI Root, hidden objects included, and returns the first match
		// in child order; UI Root itself is never matched.
		foreach(Transform child in parent ?? root.transform)
		{
			GameObject found=child.name==name ? child.gameObject : Get(name,child);
			if(found!=null)
				return found;
		}
		return null;
	}

	string Text(string label)
	{
		return Get(label).GetComponent<UILabel>().text;
	}

	bool Shown(string name)
	{
		return Get(name).activeSelf;
	}

	/// <summary>
	/// Checks the balance label, the row's item count and its price formula, in that order.
	/// </summary>
	void AssertCart(string balance,string count,string total)
	{
		Assert.Equal(balance,Text("TotalCoinStatusPrice"));
		Assert.Equal(count,Text("TotalPrice_0"));
		Assert.Equal(total,Text("CoinsTextPrice_0"));
	}

	void AssertPackagesOpenWithoutBadges()
	{
		Assert.True(Shown("Panel_CoinsPackageScreen"));
		for(int i=1 ; i<=6 ; i++)
			Assert.False(Shown("BestDeal_"+i));
	}

	void AssertPanelsHidden()
	{
		foreach(string panel in Panels)
			Assert.False(Shown(panel));
	}

	[Fact]
	public void LoadFillsTheRowAndPackagesShowsTheSavedBalanceAndHidesThePanels()
	{
		Load(1000);
		Assert.Equal("Buy Heart",Text("Title_0"));
		Assert.Equal("Use Heart And Survive More",Text("DescriptionText_0"));
		// With 1000 saved and nothing in the cart, the count is 0 and the formula reads 200 x 0 =
		// 0.
		AssertCart("1000","0","200 x 0 = 0");
		Assert.Equal("1",Get("PicUpperImage_0").GetComponent<UISprite>().spriteName);
		Assert.Equal("1k",Text("CoinsAmount_1"));
		Assert.Equal("50k",Text("CoinsAmount_6"));
		Assert.Equal("$ 0.99",Text("CoinsPrice_1"));
		Assert.Equal("$ 5.99",Text("CoinsPrice_6"));
		Assert.Equal("STACK OF COINS",Text("PackageText_1"));
		Assert.Equal("VAULT OF COINS",Text("PackageText_6"));
		Assert.Equal(" New\nDeal_1",Text("BestDealText_1"));
		Assert.Equal(" New\nDeal_6",Text("BestDealText_6"));
		AssertPanelsHidden();

		Load(null);
		Assert.Equal("0",Text("TotalCoinStatusPrice"));
	}

	[Fact]
	public void BuyHeartYesOpensTheStoreAndHidesTheGameButtons()
	{
		Open(1000);
		Assert.True(Shown("Panel_StoreScreen"));
		Assert.False(Shown("buy_panel"));
		Assert.False(Shown("glide"));
		Assert.False(Shown("jump"));
	}

	[Fact]
	public void PlusAndNegativeMoveTheBalanceAndTheRowButNotBelowZeroItems()
	{
		Open(1000);
		// A tap on Negative with 0 items changes nothing.
		Tap("Negative_0");
		AssertCart("1000","0","200 x 0 = 0");
		Tap("Plus_0");
		Tap("Plus_0");
		// Two taps at 200 each: 1000 - 2 × 200 = 600 shown. One Negative gives back 200, so 800 is
		// shown.
		AssertCart("600","2","200 x 2 = 400");
		Tap("Negative_0");
		AssertCart("800","1","200 x 1 = 200");
	}

	[Fact]
	public void BuyWithAnEmptyCartAsksForAnItemAndOkClosesThePrompt()
	{
		Open(1000);
		Tap("Buy_0");
		Assert.True(Shown("Panel_TransactionPromptScreen"));
		Assert.Equal("Add item to your\ncart first.",Text("Transactiontext"));
		Tap("Ok");
		Assert.False(Shown("Panel_TransactionPromptScreen"));
	}

	[Fact]
	public void BuyWithEnoughCoinsSavesTheBalanceAndAddsTheCartToTheHearts()
	{
		// Two items at 200 cost all 400 coins, so the saved balance becomes 0 and TotalHearts
		// becomes 1 + 2 = 3.
		Open(400);
		PlayerPrefs.SetInt("TotalHearts",1);
		Tap("Plus_0");
		Tap("Plus_0");
		Tap("Buy_0");
		Assert.True(Shown("Panel_TransactionPromptScreen"));
		Assert.Equal("Items Bought\nsuccessfully.",Text("Transactiontext"));
		Assert.Equal(0,PlayerPrefs.GetInt("total_coin"));
		Assert.Equal(3,PlayerPrefs.GetInt("TotalHearts"));
		AssertCart("0","0","200 x 0 = 0");
	}

	[Fact]
	public void BuyWithTooFewCoinsOpensThePromptAndSavesNothing()
	{
		Open(100);
		Tap("Plus_0");
		Tap("Buy_0");
		Assert.True(Shown("Panel_StorePromptScreen"));
		Assert.False(Shown("Panel_TransactionPromptScreen"));
		Assert.Equal(100,PlayerPrefs.GetInt("total_coin"));
		Assert.False(PlayerPrefs.HasKey("TotalHearts"));
		// The label shows 100 - 200 = -100, but the saved 100 and the missing TotalHearts key show
		// that nothing was stored.
		AssertCart("-100","1","200 x 1 = 200");
	}

	[Fact]
	public void PromptYesOpensTheCoinPackagesWithTheBadgesHidden()
	{
		Open(100);
		Tap("Plus_0");
		Tap("Buy_0");
		Tap("Yes");
		Assert.False(Shown("Panel_StorePromptScreen"));
		AssertPackagesOpenWithoutBadges();
	}

	[Fact]
	public void PromptNoEmptiesTheCartAndShowsTheSavedBalance()
	{
		Open(100);
		Tap("Plus_0");
		Tap("Buy_0");
		Tap("No");
		Assert.False(Shown("Panel_StorePromptScreen"));
		AssertCart("100","0","200 x 0 = 0");

		// Open reloads the scene with no saved balance, so emptying the cart falls back to 0.
		Open(null);
		Tap("Plus_0");
		Tap("Buy_0");
		Tap("No");
		AssertCart("0","0","200 x 0 = 0");
	}

	[Fact]
	public void BuyCoinsOpensThePackagesWithTheBadgesHiddenAndCoinsCloseClosesThem()
	{
		Open(1000);
		Tap("BuyCoins");
		AssertPackagesOpenWithoutBadges();
		Tap("CoinsClose");
		Assert.False(Shown("Panel_CoinsPackageScreen"));
	}

	[Fact]
	public void BackWithHeartsStoredEmptiesTheCartAndShowsGlideAndJump()
	{
		Open(1000);
		PlayerPrefs.SetInt("TotalHearts",1);
		// The flag is set to the opposite of the expected result, so the later assert proves that
		// Back wrote it.
		player_script.isHeartAdded=false;
		Tap("Plus_0");
		Tap("BuyCoins");
		Tap("Back");
		AssertCart("1000","0","200 x 0 = 0");
		Assert.True(player_script.isHeartAdded);
		Assert.True(Shown("glide"));
		Assert.True(Shown("jump"));
		Assert.False(Shown("buy_panel"));
		AssertPanelsHidden();
	}

	[Fact]
	public void BackWithNoHeartsStoredShowsTheBuyPanelGlideAndJump()
	{
		Open(null);
		player_script.isHeartAdded=true;
		Tap("Plus_0");
		Tap("Back");
		AssertCart("0","0","200 x 0 = 0");
		Assert.False(player_script.isHeartAdded);
		Assert.True(Shown("buy_panel"));
		Assert.True(Shown("glide"));
		Assert.True(Shown("jump"));
		AssertPanelsHidden();
	}

	[Fact]
	public void FailedScreenEnableShowsTheFailedScreenAndFailedOkHidesIt()
	{
		Open(1000);
		// No button sends this message, so the test sends it to UI Root itself.
		root.SendMessage("FailedScreenEnable");
		Assert.True(Shown("Panel_TransactionFailedScreen"));
		Tap("FailedOk");
		Assert.False(Shown("Panel_TransactionFailedScreen"));
	}

	[Fact]
	public void UpdateShowsTheSavedBalanceOnlyWhenTheFlagIsRaisedAndLowersIt()
	{
		Load(1000);
		// The saved balance changes after the scene is built. The label keeps 1000 until the flag
		// is raised.
		PlayerPrefs.SetInt("total_coin",5000);
		StoreManagerScript.isOnceUpdateValue=false;
		root.SendMessage("Update");
		Assert.Equal("1000",Text("TotalCoinStatusPrice"));
		StoreManagerScript.isOnceUpdateValue=true;
		root.SendMessage("Update");
		Assert.Equal("5000",Text("TotalCoinStatusPrice"));
		Assert.False(StoreManagerScript.isOnceUpdateValue);
	}
}
