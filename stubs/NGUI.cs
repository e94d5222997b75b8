// Stand-in for NGUI, the engine's UI kit, which cannot be had here: only the members that the store
// and its scene stand-in use. Labels and sprites hold what they show; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// What NGUI calls on a tap: sends functionName to target with this button's object.
	void OnClick()
	{
		target.SendMessage(functionName,gameObject);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go,bool state)
	{
		go.SetActive(state);
	}
}
