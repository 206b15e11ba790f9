/*
 * Lists the values a control can target: height, distance, pan axes, pivot.
 */
using UnityEngine;

public enum TargetEnum {
	Height,
	Distance,
	PanX,
	PanY,
	Pivot
}
