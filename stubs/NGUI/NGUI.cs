// Stand-in for the NGUI interface package: a plain replacement with only the members that the game's
// scripts call, not the real package. Nothing is drawn; the example prints what the labels hold.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 16;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISprite : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
}

/// <summary>The camera that takes the menus' navigation and submit input.</summary>
public class UICamera : MonoBehaviour
{
	public string verticalAxisName = "Vertical";
	public string horizontalAxisName = "Horizontal";
	public KeyCode submitKey1 = KeyCode.Return;
}

/// <summary>Runs onClick when its object gets the OnClick message, as a clicked button does.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}
