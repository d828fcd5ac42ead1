// Stand-in for Input.Touches (SongGameDev): the Gesture events the game's scripts listen to and the DragInfo
// they receive, written from what those scripts call; not the library's code. No gesture is detected here:
// the host raises drags with Gesture.Drag and Gesture.DragEnd.
using UnityEngine;

public class DragInfo
{
	/// <summary>How far the drag moved since the last event, in screen pixels.</summary>
	public Vector2 delta;

	public DragInfo(Vector2 delta) { this.delta = delta; }
}

public static class Gesture
{
	public delegate void DraggingHandler(DragInfo dragInfo);

	public static event DraggingHandler onDraggingE;
	public static event DraggingHandler onDraggingEndE;

	/// <summary>Host: a drag moved by delta (raises onDraggingE).</summary>
	public static void Drag(Vector2 delta) { onDraggingE?.Invoke(new DragInfo(delta)); }

	/// <summary>Host: the drag ended, its last move being delta (raises onDraggingEndE).</summary>
	public static void DragEnd(Vector2 delta) { onDraggingEndE?.Invoke(new DragInfo(delta)); }
}
