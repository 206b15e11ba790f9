/*
 * Scales coordinates from an 800 by 480 layout to the current screen size.
 */
using UnityEngine;

public class Utils {

	public static float getX(float valX){
		
				float val = (valX / 800) * 100;
				// Example: getX(400) on a 1920-wide screen gives 960.
				return ((val / 100) * Screen.width);
		}
		
		public static float getY(float valY){
		float val = (valY / 480) * 100;
				return ((val / 100) * Screen.height);
		}
	
		public bool isBackKeyPressed(){
				return Input.GetKeyDown (KeyCode.Escape);
		}
}
