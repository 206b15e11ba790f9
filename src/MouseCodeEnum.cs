/*
 * Names a mouse input source: none, the scroll wheel, or an axis.
 */
using UnityEngine;

public enum MouseCodeEnum {
	None,
	ScrollWheel,
	X,
	Y
}
