/*
 * Shows a toast by constructing an Android Java object with the message and a duration code.
 */
using UnityEngine;
public class Toast  {
		
	public static int LENGTH_SHORT = 0;
	public static int LENGTH_LONG = 1;

	public static void showText(string message, int duration)
	{

		new AndroidJavaObject("admob.admob", message, duration);
	}
}
