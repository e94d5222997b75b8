/*
 * Runs an NGUI store where coins shown as a balance pay for hearts, plus a screen listing six coin
 * packages. Start finds the panels by name, fills the data arrays, instantiates one row prefab per
 * store item under the scroll view, and suffixes the row's child names with its index. It then
 * looks those children up again, writes their texts and hides every panel. Plus and minus buttons
 * move coins between the balance and a per-row cart count, and the handlers read the row index
 * from the clicked object's name. Buying adds the cart to "TotalHearts" and saves the balance to
 * "total_coin" in PlayerPrefs.
 */
using UnityEngine;
using System;

public class StoreScript : MonoBehaviour {

	private GameObject ScrollView;
	private GameObject[] StoreSet;
	private GameObject UIRoot;
	private int TotalCoinStatusValue;
	/// <summary>
	/// InitArray sets this to 1 before any array is sized from it, so one store row is built.
	/// </summary>
	private int StoreSetLength=10;
	/// <summary>
	/// Per-row quantity in the cart: plus raises it, minus lowers it, and buying, cancelling or
	/// going back resets it to zero.
	/// </summary>
	private int[] TotalPriceArray;
	/// <summary>
	/// Local y of the next instantiated row, lowered by Difference_y after each row, so row 0 sits
	/// at 110 and row 1 would sit at -5.
	/// </summary>
	private float Initial_y=110f;
	private float Difference_y=115f;
	private string[] TitleArray;
	private string[] DescriptionArray;
	/// <summary>
	/// Coin cost of one unit per row; CoinsTextTotalArray holds that cost times the row's cart
	/// quantity.
	/// </summary>
	private int[] CoinsTextPriceArray;
	private int[] CoinsTextTotalArray;

	private GameObject TotalCoinStatusPrice;

	private GameObject[] title;
	private GameObject[] description;
	private GameObject[] totalprice;
	private GameObject[] coinstextprice;

	private GameObject Panel_StoreScreen;
	private GameObject Panel_PromtScreen;
	private GameObject Panel_CoinsPackageScreen;
	private GameObject Panel_TransactionPromptScreen;
	private GameObject Panel_TransactionFailedScreen;

	private GameObject[] coinsamount;
	private GameObject[] coinsamountprice;
	private GameObject[] packagetext;
	
	private string[] CoinsAmountArray;
	private string[] CoinsAmountPriceArray;
	private string[] PackageTextArray;

	private GameObject Transactiontext;

	private GameObject[] BestDeal;
	private GameObject[] BestDealText;

	private string[] BestDealTextArray;
	/// <summary>
	/// While an entry is false, opening the coin package screen hides the matching BestDeal badge.
	/// </summary>
	private bool[] DontShowBestDealOfferArray;

	/// <summary>
	/// Assigned outside this script; yes_btn_Click hides these and OnBackbuttonClick shows them
	/// again.
	/// </summary>
	public GameObject buy_panel,glide,jump;

	private GameObject[] PicImage;

	private string[] PicImageArray;

	// Use this for initialization
	void Start () 
	{
			// GameObject.Find only returns active objects, so these panels must still be active
			// here; they are hidden at the end of Start.
			Panel_StoreScreen = GameObject.Find("Panel_StoreScreen");
			Panel_PromtScreen = GameObject.Find("Panel_StorePromptScreen");
			Panel_CoinsPackageScreen = GameObject.Find("Panel_CoinsPackageScreen");
			Panel_TransactionPromptScreen = GameObject.Find("Panel_TransactionPromptScreen");
			Panel_TransactionFailedScreen = GameObject.Find("Panel_TransactionFailedScreen");
		ScrollView=GameObject.Find("StoreBg/Scroll View/StoreSetParent");
		UIRoot=GameObject.Find("UI Root");

			Transactiontext = GameObject.Find("Transactiontext");

		// The order matters: InitArray sets StoreSetLength before InitGameObject sizes StoreSet,
		// RealCoinsSetInit allocates the arrays FindDataValues fills, and FindDataValues searches
		// for names InitGameObject has just suffixed.
		InitArray();

			RealCoinsSetInit();

		InitGameObject();

		FindDataValues();

		SetDataValues();

		TotalCoinStatusPrice=GameObject.Find("Panel_StoreScreen/Window/TotalCoinStatusPrice");
		TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();

			NGUITools.SetActive(Panel_StoreScreen,false);
			NGUITools.SetActive(Panel_PromtScreen,false);
			NGUITools.SetActive(Panel_CoinsPackageScreen,false);
			NGUITools.SetActive(Panel_TransactionPromptScreen,false);
			NGUITools.SetActive(Panel_TransactionFailedScreen,false);

	}

	// Update is called once per frame
	void Update () {

		// The balance label is refreshed only when other code raises this flag, and clearing it
		// makes the refresh happen once per raise.
		if ((PlayerPrefs.HasKey("total_coin")) && StoreManagerScript.isOnceUpdateValue)
		{
			StoreManagerScript.isOnceUpdateValue = false;
			TotalCoinStatusValue=PlayerPrefs.GetInt("total_coin");
			TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();
		}
	}

	void InitArray()
	{
		StoreSetLength=1;
		TotalCoinStatusValue=0;
		if(PlayerPrefs.HasKey("total_coin"))
		{
			TotalCoinStatusValue=PlayerPrefs.GetInt("total_coin");
		}

		// A new int array is all zeros, so every row starts with an empty cart.
		TotalPriceArray=new int[StoreSetLength];

		TitleArray=new string[] {"Buy Heart"};

		DescriptionArray=new string[] {"Use Heart And Survive More"};

		CoinsTextPriceArray=new int[] {200};

		PicImageArray=new string[] {"1"};

		CoinsTextTotalArray=new int[CoinsTextPriceArray.Length];

		// With the single row this gives 200 * 0 = 0.
		for(int i=0 ; i<CoinsTextPriceArray.Length ; i++)
		{
			CoinsTextTotalArray[i]=CoinsTextPriceArray[i]*TotalPriceArray[i];
		}

	}

		void RealCoinsSetInit()
		{
			// The six package entries at indexes 0 to 5 pair with scene objects suffixed _1 to _6
			// in FindDataValues.
			CoinsAmountArray=new string[6] {"1k","2k","5k","10k","20k","50k"};

			CoinsAmountPriceArray=new string[6] {"$ 0.99","$ 1.99","$ 2.99","$ 3.99","$ 4.99","$ 5.99"};

			PackageTextArray=new string[6] {"STACK OF COINS","PILE OF COINS","WALLET OF COINS","STASH OF COINS","HEAP OF COINS","VAULT OF COINS"};

			BestDealTextArray=new string[6] {" New\nDeal_1"," New\nDeal_2"," New\nDeal_3"," New\nDeal_4"," New\nDeal_5"," New\nDeal_6"};

			coinsamount=new GameObject[6];

			coinsamountprice=new GameObject[6];

			packagetext=new GameObject[6];

			BestDeal=new GameObject[6];
			BestDealText=new GameObject[6];

			DontShowBestDealOfferArray=new bool[6];

		}

	void InitGameObject()
	{
		StoreSet=new GameObject[StoreSetLength];

		for(int i=0 ; i<StoreSetLength ; i++)
		{
			// The as cast yields null if the loaded resource is not a GameObject.
			StoreSet[i]=Instantiate(Resources.Load("StorePrefab/SetOfStore"),Vector3.zero,Quaternion.identity) as GameObject;

			StoreSet[i].name="StoreSet_"+i;
			StoreSet[i].transform.parent=ScrollView.transform;
			StoreSet[i].transform.localPosition=new Vector3(0,Initial_y,0);
			StoreSet[i].transform.localRotation=Quaternion.identity;
			StoreSet[i].transform.localScale=Vector3.one;
			
			// GetComponentsInChildren includes the row object itself and skips inactive children.
			UILabel[] labels=StoreSet[i].GetComponentsInChildren<UILabel>();
			
			UISprite[] sprites=StoreSet[i].GetComponentsInChildren<UISprite>();
			
			UIButtonMessage[] Buttons=StoreSet[i].GetComponentsInChildren<UIButtonMessage>();

			for(int k=0 ; k<labels.Length ; k++)
			{
				// Appending the row index turns a child named "Title" into "Title_0", which
				// FindDataValues looks up. A button's own name gains the suffix only if it carries
				// a label or sprite, and the click handlers read the index after the first
				// underscore of the clicked object's name.
				labels[k].transform.name=labels[k].transform.name+"_"+i;
			}

			for(int k=0 ; k<sprites.Length ; k++)
			{
				sprites[k].transform.name=sprites[k].transform.name+"_"+i;
			}
			
			for(int k=0 ; k<Buttons.Length ; k++)
			{
				// Button messages are sent to the UI Root object.
				Buttons[k].target=UIRoot;
			}

			Initial_y=Initial_y-Difference_y;
		}


	}

	void FindDataValues()
	{
		title=new GameObject[StoreSetLength];
		description=new GameObject[StoreSetLength];
		totalprice=new GameObject[StoreSetLength];
		coinstextprice=new GameObject[StoreSetLength];
		PicImage=new GameObject[StoreSetLength];

		for(int i=0 ; i<StoreSetLength ; i++)
		{
			title[i]=GameObject.Find("Title_"+i);
			description[i]=GameObject.Find("DescriptionText_"+i);
			totalprice[i]=GameObject.Find("TotalPrice_"+i);
			coinstextprice[i]=GameObject.Find("CoinsTextPrice_"+i);
			PicImage[i]=GameObject.Find("PicUpperImage_"+i);
		}

		// The package objects are fixed in the scene, so their count is six no matter what
		// StoreSetLength is.
		for(int i=0 ; i<6 ; i++)
		{
			coinsamount[i]=GameObject.Find("CoinsAmount_"+(i+1));
			coinsamountprice[i]=GameObject.Find("CoinsPrice_"+(i+1));
			packagetext[i]=GameObject.Find("PackageText_"+(i+1));
			BestDeal[i]=GameObject.Find("BestDeal_"+(i+1));
			BestDealText[i]=GameObject.Find("BestDealText_"+(i+1));
		}

	}

	void SetDataValues()
	{
		for(int i=0 ; i<StoreSetLength ; i++)
		{
			title[i].GetComponent<UILabel>().text	= TitleArray[i];
			description[i].GetComponent<UILabel>().text= DescriptionArray[i];
			// This label shows the cart quantity for the row.
			totalprice[i].GetComponent<UILabel>().text="0";
			// Shows unit cost, quantity and total, for example "200 x 0 = 0".
			coinstextprice[i].GetComponent<UILabel>().text=CoinsTextPriceArray[i].ToString()+" x "+TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
			
			PicImage[i].GetComponent<UISprite>().spriteName=PicImageArray[i];
		}

		for(int i=0 ; i<6 ; i++)
		{
			coinsamount[i].GetComponent<UILabel>().text=CoinsAmountArray[i];
			coinsamountprice[i].GetComponent<UILabel>().text=CoinsAmountPriceArray[i];
			packagetext[i].GetComponent<UILabel>().text=PackageTextArray[i];

			BestDealText[i].GetComponent<UILabel>().text=BestDealTextArray[i];
		}

	}

	/// <summary>
	/// Removes one unit from the clicked row's cart and refunds its cost to the displayed balance.
	/// For example, a balance of 500 with quantity 2 becomes 700 with quantity 1 and the label "200
	/// x 1 = 200". Nothing changes when the quantity is already 0.
	/// </summary>
	void NegativeButtonClick(GameObject negative)
	{
		string buttonName=negative.name;

		string[] nameParts=buttonName.Split('_');

		// The name must have the index right after its first underscore. "Minus_0" gives 0, while
		// a part that is not a number makes Convert throw.
		int index=Convert.ToInt32(nameParts[1]);

		if(TotalPriceArray[index]>0)
		{
			TotalCoinStatusValue=TotalCoinStatusValue+CoinsTextPriceArray[index];
			TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();
			
			TotalPriceArray[index]=TotalPriceArray[index]-1;
			CoinsTextTotalArray[index]=CoinsTextPriceArray[index]*TotalPriceArray[index];
			
			coinstextprice[index].GetComponent<UILabel>().text=CoinsTextPriceArray[index].ToString()+" x "+TotalPriceArray[index].ToString()+" = "+CoinsTextTotalArray[index];
			totalprice[index].GetComponent<UILabel>().text=TotalPriceArray[index].ToString();
		}
	}

	/// <summary>
	/// Adds one unit and deducts its cost from the displayed balance with no check. For example, a
	/// balance of 100 becomes -100, which BuyButtonClick later sends to the prompt screen.
	/// </summary>
	void PlusButtonClick(GameObject plus)
	{
		string buttonName=plus.name;

		string[] nameParts=buttonName.Split('_');

		int index=Convert.ToInt32(nameParts[1]);
		
		TotalCoinStatusValue=TotalCoinStatusValue-CoinsTextPriceArray[index];
		TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();

		TotalPriceArray[index]=TotalPriceArray[index]+1;
		CoinsTextTotalArray[index]=CoinsTextPriceArray[index]*TotalPriceArray[index];

		coinstextprice[index].GetComponent<UILabel>().text=CoinsTextPriceArray[index].ToString()+" x "+TotalPriceArray[index].ToString()+" = "+CoinsTextTotalArray[index];
		totalprice[index].GetComponent<UILabel>().text=TotalPriceArray[index].ToString();
	}

	void BuyButtonClick(GameObject buy)
	{
		string buttonName=buy.name;
		
		string[] nameParts=buttonName.Split('_');
		
		int index=Convert.ToInt32(nameParts[1]);

		// Only the clicked row's quantity is tested here, but a successful purchase below commits
		// every row.
		if(TotalPriceArray[index]==0)
		{
			NGUITools.SetActive(Panel_TransactionPromptScreen,true);
			Transactiontext.GetComponent<UILabel>().text="Add item to your\ncart first.";
		}
		else if(TotalCoinStatusValue>=0)
		{
			NGUITools.SetActive(Panel_TransactionPromptScreen,true);
			Transactiontext.GetComponent<UILabel>().text="Items Bought\nsuccessfully.";

			for(int i=0 ; i<TotalPriceArray.Length ; i++)
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so the first purchase starts
				// counting hearts from 0.
				PlayerPrefs.SetInt("TotalHearts",PlayerPrefs.GetInt("TotalHearts")+TotalPriceArray[i]);
				TotalPriceArray[i]=0;
				totalprice[i].GetComponent<UILabel>().text=TotalPriceArray[i].ToString();
			}

			for(int i=0 ; i<CoinsTextPriceArray.Length ; i++)
			{
				CoinsTextTotalArray[i]=CoinsTextPriceArray[i]*TotalPriceArray[i];
				coinstextprice[i].GetComponent<UILabel>().text=CoinsTextPriceArray[i].ToString()+" x "+TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
			}
			
			// Stores the already-deducted balance, then reads it back into the field and the
			// label.
			PlayerPrefs.SetInt("total_coin",TotalCoinStatusValue);
			if(PlayerPrefs.HasKey("total_coin"))
			{
				TotalCoinStatusValue=PlayerPrefs.GetInt("total_coin");
				TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();
			}
		}
		else
		{
		// A negative balance opens the prompt, whose Yes button leads to the coin packages and
		// whose No button cancels the cart.
		NGUITools.SetActive(Panel_PromtScreen,true);
		}
	}

	/// <summary>
	/// Opens the package screen and hides every BestDeal badge whose flag is false.
	/// </summary>
	void BuyCoinsButtonClick()
	{
		NGUITools.SetActive(Panel_CoinsPackageScreen,true);
		TestPriceComingFromGoogle();
		for(int i=0 ; i<6 ; i++)
		{
			if(!DontShowBestDealOfferArray[i])
			{
				NGUITools.SetActive(BestDeal[i],false);
			}
		}
	}

	/// <summary>
	/// Moves from the prompt to the coin packages and keeps the cart and the negative balance as
	/// they are.
	/// </summary>
	void OnYesbuttonClick()
	{
		NGUITools.SetActive(Panel_PromtScreen,false);
		NGUITools.SetActive(Panel_CoinsPackageScreen,true);
		
		for(int i=0 ; i<6 ; i++)
		{
			if(!DontShowBestDealOfferArray[i])
			{
				NGUITools.SetActive(BestDeal[i],false);
			}
		}
	}

	/// <summary>
	/// Empties the cart and reloads the balance from PlayerPrefs, which undoes every deduction made
	/// by the plus button. A missing "total_coin" key gives 0.
	/// </summary>
	void OnNobuttonClick()
	{
		NGUITools.SetActive(Panel_PromtScreen,false);

		for(int i=0 ; i<TotalPriceArray.Length ; i++)
		{
			TotalPriceArray[i]=0;
			totalprice[i].GetComponent<UILabel>().text=TotalPriceArray[i].ToString();
		}

		for(int i=0 ; i<CoinsTextPriceArray.Length ; i++)
		{
			CoinsTextTotalArray[i]=CoinsTextPriceArray[i]*TotalPriceArray[i];
			coinstextprice[i].GetComponent<UILabel>().text=CoinsTextPriceArray[i].ToString()+" x "+TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
		}

		TotalCoinStatusValue=PlayerPrefs.GetInt("total_coin");
		TotalCoinStatusPrice.GetComponent<UILabel>().text=TotalCoinStatusValue.ToString();
		
	}

	void OnCoinsCloseButtonClick()
	{
		NGUITools.SetActive(Panel_CoinsPackageScreen,false);
	}

	void OnOkbuttonClick()
	{
		NGUITools.SetActive(Panel_TransactionPromptScreen,false);
	}

	/// <summary>
	/// Leaving the store drops the cart, restores the saved balance and tells player_script whether
	/// any hearts are owned. glide and jump are shown in both cases, and buy_panel only when no
	/// hearts are stored. It then hides every store panel.
	/// </summary>
	void OnBackbuttonClick()
	{
        Debug.Log("hello  im here.....");
        for (int i = 0; i < TotalPriceArray.Length; i++)
        {
            TotalPriceArray[i] = 0;
            CoinsTextTotalArray[i] = CoinsTextPriceArray[i] * TotalPriceArray[i];
            totalprice[i].GetComponent<UILabel>().text = TotalPriceArray[i].ToString();
            coinstextprice[i].GetComponent<UILabel>().text = CoinsTextPriceArray[i].ToString() + " x " + TotalPriceArray[i].ToString() + " = " + CoinsTextTotalArray[i];
        }

        TotalCoinStatusValue = PlayerPrefs.GetInt("total_coin");
        TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();

        if (PlayerPrefs.GetInt("TotalHearts") > 0)
        {
            print(PlayerPrefs.GetInt("TotalHearts"));
            player_script.isHeartAdded = true;
            glide.SetActive(true);
            jump.SetActive(true);
        }
        else
        {
            Debug.Log("hello  .....");
            buy_panel.SetActive(true);
            glide.SetActive(true);
            jump.SetActive(true);
            player_script.isHeartAdded = false;
        }

		NGUITools.SetActive(Panel_StoreScreen,false);
		NGUITools.SetActive(Panel_PromtScreen,false);
		NGUITools.SetActive(Panel_CoinsPackageScreen,false);
		NGUITools.SetActive(Panel_TransactionPromptScreen,false);
		NGUITools.SetActive(Panel_TransactionFailedScreen,false);
	}

	/// <summary>
	/// Shows the transaction-failed panel, which OnFailedOkbuttonClick hides again.
	/// </summary>
	void FailedScreenEnable()
	{
		NGUITools.SetActive(Panel_TransactionFailedScreen,true);
	}

	void OnFailedOkbuttonClick()
	{
		NGUITools.SetActive(Panel_TransactionFailedScreen,false);
	}

	void TestPriceComingFromGoogle()
	{
	}

    /// <summary>
    /// Opens the store screen and hides buy_panel, glide and jump, the objects OnBackbuttonClick
    /// brings back.
    /// </summary>
    void yes_btn_Click()
    {
        NGUITools.SetActive(Panel_StoreScreen, true);
        buy_panel.SetActive(false);
        glide.SetActive(false);
        jump.SetActive(false);
    }
	
}
