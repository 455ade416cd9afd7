/*
 * Static helpers scale coordinates from an 800 by 480 layout to the current screen; for example, x
 * 400 on a 1280-wide screen gives 640. percX and percY compute the same values as getX and getY.
 */
using UnityEngine;

public class Utils{

	
	
	
	
	public static float getX(float valX) {
		float percentX;
		
		percentX = (valX/800)*100;
		
		return (percentX/100) * Screen.width;
	}
	
	public static float getY(float valY) {
		float percentY;
		
		percentY = (valY/480)*100;
		
		return (percentY/100) * Screen.height;
	}
	
	public bool isBackKeyPressed(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			return true;
		}
		
		return false;
	}


	public static float percX(float valX) {
		float percentX;
		
		percentX = (valX/800)*100;
		
		return (percentX/100) * Screen.width;
	}

	public static float percY(float valY) {
		float percentY;
		
		percentY = (valY/480)*100;
		
		return (percentY/100) * Screen.height;
	}
	
	
	
	
	
}
