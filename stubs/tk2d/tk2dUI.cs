// Stand-in for 2D Toolkit's UI and cameras (tk2dUIItem, tk2dUICamera, tk2dUIMask, tk2dCamera,
// tk2dCameraAnchor). Not 2D Toolkit's code: written from what the game's scripts call. There is no touch
// raycasting here: the host presses items itself (SimulateDown/SimulateUp/SimulateClick) and asks
// tk2dUICamera.CanClick whether the active UI cameras' layer masks let a tap reach the item.
using System;
using UnityEngine;

/// <summary>A touchable item. The host's press raises the item's events and sends the messages the scene wires
/// to it (sendMessageTarget and the method names), with the item as argument. A handler that throws is
/// logged and the others still run, as in Unity.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnUpUIItem;
	public event Action<tk2dUIItem> OnClickUIItem;
	public event Action<tk2dUIItem> OnReleaseUIItem;

	/// <summary>Scene wiring, set by the host: the object that gets the messages, and the method names ("" sends none).</summary>
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	bool _pressed;
	public bool IsPressed { get { return _pressed; } }

	/// <summary>Host: the finger goes down on the item.</summary>
	public void SimulateDown()
	{
		_pressed = true;
		Raise(OnDown);
		Raise(OnDownUIItem);
		Send(SendMessageOnDownMethodName);
	}

	/// <summary>Host: the finger lifts over the item: release, up, then click.</summary>
	public void SimulateUp()
	{
		_pressed = false;
		Raise(OnRelease);
		Raise(OnReleaseUIItem);
		Send(SendMessageOnReleaseMethodName);
		Raise(OnUp);
		Raise(OnUpUIItem);
		Send(SendMessageOnUpMethodName);
		Raise(OnClick);
		Raise(OnClickUIItem);
		Send(SendMessageOnClickMethodName);
	}

	/// <summary>Host: a tap (down, then up).</summary>
	public void SimulateClick()
	{
		SimulateDown();
		SimulateUp();
	}

	static void Raise(Action a)
	{
		if (a == null) return;
		foreach (Delegate h in a.GetInvocationList())
		{
			try { ((Action)h)(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
	void Raise(Action<tk2dUIItem> a)
	{
		if (a == null) return;
		foreach (Delegate h in a.GetInvocationList())
		{
			try { ((Action<tk2dUIItem>)h)(this); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
	void Send(string method)
	{
		if (string.IsNullOrEmpty(method) || !sendMessageTarget) return;
		sendMessageTarget.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Marks a camera whose taps reach UI items on the layers of its mask.</summary>
public class tk2dUICamera : MonoBehaviour
{
	public LayerMask raycastLayerMask = -1;

	public void AssignRaycastLayerMask(LayerMask mask) { raycastLayerMask = mask; }

	/// <summary>The raycast mask, narrowed to the culling mask of the camera on the same object, if any.</summary>
	public LayerMask FilteredMask
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			return raycastLayerMask.value & (cam != null ? cam.cullingMask : -1);
		}
	}

	/// <summary>Host: whether a tap may reach the object: not when its collider is off; else yes when no UI camera
	/// is active, else when an active UI camera's filtered mask holds the object's layer.</summary>
	public static bool CanClick(GameObject go)
	{
		if (go == null || go.GetComponent<Collider>() is Collider collider && !collider.enabled) return false;
		bool any = false;
		foreach (UnityEngine.Object o in FindObjectsOfType(typeof(tk2dUICamera)))
		{
			tk2dUICamera cam = (tk2dUICamera)o;
			if (!cam.isActiveAndEnabled) continue;
			any = true;
			if ((cam.FilteredMask.value & (1 << go.layer)) != 0) return true;
		}
		return !any;
	}
}

/// <summary>Hides what lies behind it in its area (holds nothing here).</summary>
public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);
}

/// <summary>A 2D camera's zoom. Setting ZoomFactor resizes the Camera on the same object, if any: its
/// orthographic size becomes its size at zoom 1 divided by the zoom.</summary>
public class tk2dCamera : MonoBehaviour
{
	float _zoom = 1f;
	float _baseSize = -1f;

	public float ZoomFactor
	{
		get { return _zoom; }
		set
		{
			_zoom = value;
			Camera cam = GetComponent<Camera>();
			if (cam == null || value <= 0f) return;
			if (_baseSize < 0f) _baseSize = cam.orthographicSize;
			cam.orthographicSize = _baseSize / value;
		}
	}
}

/// <summary>Keeps its object at a point of the screen (a corner, an edge's middle or the centre) of the
/// anchor camera, plus an offset in pixels, each frame; the object's z is kept. Without a camera it does not move.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	public tk2dBaseSprite.Anchor anchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
	/// <summary>Host (scene): the camera it anchors to; null uses the first Camera among the object's parents.</summary>
	public Camera AnchorCamera;
	public Vector2 AnchorOffsetPixels;

	public tk2dBaseSprite.Anchor AnchorPoint { get { return anchorPoint; } set { anchorPoint = value; } }

	internal override bool HasEngineUpdate { get { return true; } }
	internal override void EngineUpdate()
	{
		Camera cam = AnchorCamera != null ? AnchorCamera : GetComponentInParent<Camera>();
		if (cam == null) return;
		int a = (int)anchorPoint;
		Vector3 screen = new Vector3(Screen.width * (a % 3) / 2f + AnchorOffsetPixels.x, Screen.height * (a / 3) / 2f + AnchorOffsetPixels.y, 0f);
		Vector3 world = cam.ScreenToWorldPoint(screen);
		transform.position = new Vector3(world.x, world.y, transform.position.z);
	}
}
