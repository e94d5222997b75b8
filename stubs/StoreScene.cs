// Stand-in for the store's Unity scene and its StorePrefab/SetOfStore prefab, which are engine
// files and are not written here: the same objects, built in code with the stand-ins of stubs/.
using UnityEngine;

public static class StoreScene
{
	// Clears what was loaded before, builds the scene and starts StoreScript on UI Root, as the
	// engine does when the scene loads.
	public static GameObject Load()
	{
		GameObject.roots.Clear();
		GameObject root=new GameObject("UI Root");
		StoreScript store=root.AddComponent<StoreScript>();
		store.buy_panel=Child(root,"buy_panel");
		Button(store.buy_panel,"BuyHeartYes","yes_btn_Click",root);
		store.glide=Child(root,"glide");
		store.jump=Child(root,"jump");

		GameObject panel=Child(root,"Panel_StoreScreen");
		Label(Child(panel,"Window"),"TotalCoinStatusPrice");
		Child(Child(Child(panel,"StoreBg"),"Scroll View"),"StoreSetParent");
		Button(panel,"BuyCoins","BuyCoinsButtonClick",root);
		Button(panel,"Back","OnBackbuttonClick",root);

		panel=Child(root,"Panel_StorePromptScreen");
		Button(panel,"Yes","OnYesbuttonClick",root);
		Button(panel,"No","OnNobuttonClick",root);

		panel=Child(root,"Panel_CoinsPackageScreen");
		for(int i=1 ; i<=6 ; i++)
		{
			Label(panel,"CoinsAmount_"+i);
			Label(panel,"CoinsPrice_"+i);
			Label(panel,"PackageText_"+i);
			Label(Child(panel,"BestDeal_"+i),"BestDealText_"+i);
		}
		Button(panel,"CoinsClose","OnCoinsCloseButtonClick",root);

		panel=Child(root,"Panel_TransactionPromptScreen");
		Label(panel,"Transactiontext");
		Button(panel,"Ok","OnOkbuttonClick",root);

		Button(Child(root,"Panel_TransactionFailedScreen"),"FailedOk","OnFailedOkbuttonClick",root);

		// The prefab's buttons get their target from StoreScript.
		GameObject prefab=new GameObject("SetOfStore");
		Label(prefab,"Title");
		Label(prefab,"DescriptionText");
		Label(prefab,"TotalPrice");
		Label(prefab,"CoinsTextPrice");
		Child(prefab,"PicUpperImage").AddComponent<UISprite>();
		Button(prefab,"Plus","PlusButtonClick",null);
		Button(prefab,"Negative","NegativeButtonClick",null);
		Button(prefab,"Buy","BuyButtonClick",null);
		Resources.Add("StorePrefab/SetOfStore",prefab);

		root.SendMessage("Start");
		return root;
	}

	static GameObject Child(GameObject parent,string name)
	{
		GameObject child=new GameObject(name);
		child.transform.parent=parent.transform;
		return child;
	}

	static void Label(GameObject parent,string name)
	{
		Child(parent,name).AddComponent<UILabel>();
	}

	// A button carries a sprite, as NGUI's buttons do, and a message for its handler.
	static void Button(GameObject parent,string name,string functionName,GameObject target)
	{
		GameObject button=Child(parent,name);
		button.AddComponent<UISprite>();
		UIButtonMessage message=button.AddComponent<UIButtonMessage>();
		message.functionName=functionName;
		message.target=target;
	}
}
