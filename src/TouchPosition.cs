/*
 * Names nine screen regions by row and by left or right side.
 */
using UnityEngine;

public enum TouchPosition {
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}
