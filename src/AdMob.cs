using UnityEngine;


/// <summary>
/// The numeric values are explicit, so they can be stored or compared as numbers.
/// </summary>
public enum ButtonType
{
	fail = 0,
	add = 1,
	restart = 2,
	left = 3,
	right = 4,
	start = 5,
	pause = 6,
	up = 7,
	cont = 8,
	exit = 9,
	next = 10
}


// Horizontal position relative to parent view.
public enum AdHorizontalPosition
{
  CENTER_HORIZONTAL = 0,
  LEFT,
  RIGHT,
}

// Vertical position relative to parent view.
public enum AdVerticalPosition
{
  CENTER_VERTICAL = 0,
  TOP,
  BOTTOM,
}

// Gender on a User object.
public enum AdGender {
  UNKNOWN = 0,
  MALE,
  FEMALE
}

// Ad sizes supported by AdMob.
public enum AdSize {
  BANNER = 0,
  IAB_MRECT,
  IAB_BANNER,
  IAB_LEADERBOARD,
  SMART_BANNER
}

// Orientation types
public enum AdOrientation {
  HORIZONTAL = 0,
  VERTICAL
}

public enum AdMockupStyle {
  DARK = 0,
  LIGHT
}

/// <summary>
/// Months count from zero, so January is 0.
/// </summary>
public enum AdMonth
{
  JANUARY = 0,
  FEBRUARY,
  MARCH,
  APRIL,
  MAY,
  JUNE,
  JULY,
  AUGUST,
  SEPTEMBER,
  OCTOBER,
  NOVEMBER,
  DECEMBER
}
