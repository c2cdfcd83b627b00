/*
 * Orbits the camera around followObject on a sphere of radius distance. Update turns two input
 * axes into a yaw angleXZ wrapped to 0–360 and a pitch angleY clamped between -maxDipAngle and
 * maxElevationAngle, and a reset button or forceDefault restores the initial angles. LateUpdate,
 * which Unity runs after every Update, turns those angles into a position and a look rotation.
 * ForceLateUpdate lets other code place the camera at once.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class AroundCamera : MonoBehaviour
{
	public Transform followObject;
	public string ResetCameraInput;
	public bool forceDefault;
	Vector3 cameraPosition;
	public float initAngleXZ;
	public float initAngleY;
	public float angleXZ;
	public float angleY;
	public bool isFollow = true;
	public bool isHorizontalMove = true;
	public bool isVerticalMove = true;
	public float maxElevationAngle = 30f;
	public float maxDipAngle = 10f;
	public float distance = 3f;
	public bool isInstantMove = true;
	public bool isInstantLook = true;
	public float moveSpeed = 2f;
	public float cameraMoveSpeedXZ = 2f;
	public float cameraMoveSpeedY = 1f;
	public float lookSpeed = 30f;
	public string HorizontalInput = "Mouse X";
	public string VerticalInput = "Mouse Y";

	void Awake(){
		if(followObject == null){
			print("カメラが追うオブジェクトがセットされてないです。");
		}
		angleXZ = initAngleXZ;
		angleY = initAngleY;
	}
	void ResetDefaultPosition(){
		angleXZ = initAngleXZ;
		angleY = initAngleY;
	}

	void Update () {
		if(followObject == null){
			return;
		}
		if(!isFollow){
			return;
		}
		if(isVerticalMove){
			angleY -= cameraMoveSpeedY * CrossPlatformInputManager.GetAxis(VerticalInput);
		}
		angleY = Mathf.Clamp(angleY, -maxDipAngle, maxElevationAngle);
		if(isHorizontalMove){
			angleXZ += cameraMoveSpeedXZ * CrossPlatformInputManager.GetAxis(HorizontalInput);
			angleXZ = Mathf.Repeat(angleXZ, 360);
		}
		// Checked after the input step, so with forceDefault set the angles return to their
		// initial values every frame; the initial values are not clamped.
		if(forceDefault || CrossPlatformInputManager.GetButtonDown(ResetCameraInput)){
			ResetDefaultPosition();
		}
	}

	void LateUpdate(){
		if(followObject == null){
			return;
		}
		//x = -sinAngleXZ * cosAngleY
		//y = sinAngle
		//z = -cosAngleXZ * cosAngleY
		//xzは直進距離、つまり上記の式がカメラの位置
		//-90 < angleY < 90とならないとおかしな事になる
		float fXZDist = Mathf.Cos(Mathf.Deg2Rad * angleY);
		// Cos goes negative only when angleY is beyond ±90, which the clamp in Update prevents
		// while both limits stay at or below 90.
		if(fXZDist < 0){
			Debug.LogError("計算がおかしい");
		}
		// Example: angleXZ 0 and angleY 30 give (0, 0.5, -0.866), so with distance 3 the camera
		// sits 1.5 above and 2.6 behind the target along -Z.
		cameraPosition = new Vector3(-Mathf.Sin(Mathf.Deg2Rad * angleXZ) * fXZDist, Mathf.Sin(Mathf.Deg2Rad * angleY), -Mathf.Cos(Mathf.Deg2Rad * angleXZ) * fXZDist).normalized * distance;
		if(isInstantMove){
			transform.position = followObject.transform.position + cameraPosition;
		}else{
			transform.position = Vector3.Lerp(transform.position, followObject.transform.position + cameraPosition, moveSpeed * Time.deltaTime);
		}
		Vector3 vecLookAt = followObject.transform.position - transform.position;
		Quaternion quat = Quaternion.LookRotation(vecLookAt);
		if(isInstantLook){
			transform.rotation = quat;
		}else{
			transform.rotation = Quaternion.Slerp(transform.rotation, quat, lookSpeed * Time.deltaTime);
		}
	}

	public void ForceLateUpdate(){
		LateUpdate();
	}
}
