using UnityEngine;

public class Utils {
	// a length at the default 1024x768 screen, converted to the current screen
	public static float getX(float x)
	{
		return x * Screen.width / 1024f;
	}
	public static float getY(float y)
	{
		return y * Screen.height / 768f;
	}
}
