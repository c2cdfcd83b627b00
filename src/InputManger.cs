/*
 * Reports primary mouse button or touch taps, holds and position from Unity input, and quits the
 * application when Escape is released.
 */
using UnityEngine;

//入力する側か受ける側か、どちらかに寄せるか
//基本タッチしかないから受ける側にしかやることないんだけど
public class InputManger : Manager<InputManger>
{
	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public bool ScreenTap(){
		return (Input.GetMouseButtonUp(0));
	}

	/// <summary>
	/// vecArea holds minX, minY, maxX and maxY in screen pixels, with inclusive bounds.
	/// </summary>
	public bool ScreenTap(Vector4 vecArea){
		if(ScreenTap()){
			Vector3 vecPos = GetPosition();
			if(vecArea.x <= vecPos.x && vecPos.x <= vecArea.z && vecArea.y <= vecPos.y && vecPos.y <= vecArea.w){
				return true;
			}
		}
		return false;		
	}

	public bool IsTouch(){
		return Input.GetMouseButton(0);
	}

	public Vector3 GetPosition(){
		return Input.mousePosition;
	}
}
