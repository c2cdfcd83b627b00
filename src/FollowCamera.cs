/*
 * Keeps the camera at a fixed offset from followObject, which must be assigned before Start
 * captures the offset and rotation from the scene layout. Each LateUpdate then moves and turns the
 * camera toward that goal, either snapping or easing.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

    public Transform followObject;

    public Quaternion goalQuaternion;

    public bool isFollow = true;
    public bool isInstantMove = true;
    public float moveSpeed = 5;

    public bool isInstantRotation = true;
    public float rotSpeed = 30;

    public Vector3 PositionOffset = new Vector3();

    // Use this for initialization
    void Start () {
        PositionOffset = transform.position - followObject.position;
        goalQuaternion = transform.rotation;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the target has already moved by this frame.
    /// </summary>
    void LateUpdate () {
        if (!isFollow) { return; }

        Vector3 goalPos = GetGoalPosition();
        if (isInstantMove)
        {   //瞬時移動
            transform.position = goalPos;
        }
        else
        {   //緩やかな移動
            // Lerp closes a fraction of the remaining gap each frame. With moveSpeed 5 and a 0.02
            // s frame it covers 10 percent, so the camera slows as it nears the goal.
            transform.position = Vector3.Lerp(transform.position, goalPos, moveSpeed * Time.deltaTime);
        }

        if (isInstantRotation)
        {   //瞬時回転
            transform.rotation = goalQuaternion;
        }
        else
        {   //緩やかな回転
            transform.rotation = Quaternion.Slerp(transform.rotation, goalQuaternion, rotSpeed * Time.deltaTime);
        }
    }

    public void ForceGoalPosition()
    {
        transform.position = GetGoalPosition();
    }

    public Vector3 GetGoalPosition()
    {
        return followObject.position + PositionOffset;
    }
}
