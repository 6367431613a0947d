/*
 * Enumerates four directions with fixed codes 0 to 3, plus msg as 4.
 */
using UnityEngine;

public enum moveType
{
	left = 0,
	right = 1,
	up = 2,
	down = 3,
	msg = 4,
}
