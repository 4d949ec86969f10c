/*
 * Named normalized anchor positions. X and y are each 0, 0.5 or 1, with the origin at bottom-left.
 * They are static fields that are not readonly, so any assignment changes them for every user.
 */
using UnityEngine;

public class AnchorPoints
{
	public static Vector2 BottomLeft = new Vector2(0, 0);
	public static Vector2 BottomRight = new Vector2(1, 0);
	public static Vector2 BottomCenter = new Vector2(0.5f, 0);
	public static Vector2 TopLeft = new Vector2(0, 1);
	public static Vector2 TopRight = new Vector2(1, 1);
	public static Vector2 TopCenter = new Vector2(0.5f, 1);
	public static Vector2 CenterLeft = new Vector2(0, 0.5f);
	public static Vector2 CenterRight = new Vector2(1, 0.5f);
	public static Vector2 Center = new Vector2(0.5f, 0.5f);

}
