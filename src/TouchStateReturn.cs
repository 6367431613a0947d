/*
 * Enumerates thirteen values: empty, plus start, stop and four directions for each of the one and
 * two variants.
 */
using UnityEngine;

public enum TouchStateReturn
{
	empty,
	oneUp,
	oneDown,
	oneLeft,
	oneRight,
	twoStart,
	twoStop,
	twoUp,
	twoDown,
	twoLeft,
	twoRight,
	oneStop,
	oneStart
}
