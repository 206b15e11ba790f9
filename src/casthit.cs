/*
 * Bundles an index, a distance and a name for one result.
 */
using UnityEngine;

struct casthit {
	public int index;
	public float distance;
	public string name;
}
