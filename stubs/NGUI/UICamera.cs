// Stand-in for NGUI's UICamera (replaces NGUI): no raycasts; the host names the object it touches
// and UICamera sends it OnPress / OnDrag / OnClick with currentTouch at that screen point.
using UnityEngine;

public static class UICamera
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();

	public static void Press (GameObject go, Vector2 pos, bool pressed)
	{
		Send(go, pos, "OnPress", pressed);
	}

	public static void Drag (GameObject go, Vector2 pos, Vector2 delta)
	{
		Send(go, pos, "OnDrag", delta);
	}

	public static void Click (GameObject go, Vector2 pos)
	{
		Send(go, pos, "OnClick", null);
	}

	static void Send (GameObject go, Vector2 pos, string message, object arg)
	{
		// A disabled collider takes no touch, as NGUI's raycast would miss it.
		if (go.collider != null && !go.collider.enabled) return;
		currentTouch.pos = pos;
		go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}
}
