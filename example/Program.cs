// The engine's part in running the store: the coins the player has saved come as the optional
// argument; each line of standard input taps the shown button of that name, runs one frame and
// prints what is shown.
using System;
using UnityEngine;

if(args.Length>0)
	PlayerPrefs.SetInt("total_coin",int.Parse(args[0]));
GameObject root=StoreScene.Load();
Show(root.transform,"");
string line;
while((line=Console.ReadLine())!=null)
{
	GameObject button=GameObject.Find(line);
	if(button==null || button.GetComponent<UIButtonMessage>()==null)
	{
		Console.WriteLine("No shown button is named '"+line+"'.");
		continue;
	}
	Console.WriteLine("> "+line);
	button.SendMessage("OnClick");
	root.SendMessage("Update");
	Show(root.transform,"");
}

// Every active object, indented under its parent, with the text of its label.
static void Show(Transform transform,string indent)
{
	UILabel label=transform.gameObject.GetComponent<UILabel>();
	Console.WriteLine(indent+transform.name+(label==null ? "" : ": "+label.text.Replace("\n"," ")));
	foreach(Transform child in transform)
	{
		if(child.gameObject.activeSelf)
			Show(child,indent+"  ");
	}
}
