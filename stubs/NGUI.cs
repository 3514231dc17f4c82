// Stand-in for NGUI, the UI library: labels, sprites and fonts (nothing drawn), the tweens with their
// finish calls on unscaled time, the drag panel and the button message.
using UnityEngine;

public class UIFont : Object
{
	public UIFont(string name) { this.name = name; }
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

// While enabled, moves its factor toward the end Play chose; at either end it stops, disables itself
// and sends callWhenFinished to eventReceiver.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	float direction = 1f;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
		Sample(factor);
		if (factor != (direction > 0 ? 1f : 0f)) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w == null ? Color.white : w.color; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void Sample(float f) { color = Color.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class UIDragPanelContents : MonoBehaviour
{
	public Transform panel;
	public bool isPressed;

	void OnPress(bool pressed) { isPressed = pressed; }

	/// <summary>
	/// NGUI passes the drag to the panel's UIDraggablePanel, which keeps it within its axes and
	/// bounds; here the delta's x alone moves the panel, with no limit.
	/// </summary>
	void OnDrag(Vector2 delta) { panel.localPosition += new Vector3(delta.x, 0, 0); }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (target != null) target.SendMessage(functionName, gameObject);
	}
}
