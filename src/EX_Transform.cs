/*
 * Extensions that change one coordinate of a Transform's world position, or its local Y, and keep
 * the other two.
 */
using UnityEngine;

/// <summary>
/// Transform の座標を一軸だけ書き換える
/// </summary>
public static class EX_Transform
{
	public static void SetPositionX(this Transform trans, float fX)
	{
		// position returns a struct copy, so the axis is set on the copy and the whole vector is
		// written back.
		Vector3 vecPos = trans.position;
		vecPos.x = fX;
		trans.position = vecPos;
	}

	public static void SetPositionY(this Transform trans, float fY)
	{
		Vector3 vecPos = trans.position;
		vecPos.y = fY;
		trans.position = vecPos;
	}

	public static void SetPositionZ(this Transform trans, float fZ)
	{
		Vector3 vecPos = trans.position;
		vecPos.z = fZ;
		trans.position = vecPos;
	}

	public static void SetLPositionY(this Transform trans, float fY)
	{
		Vector3 vecPos = trans.localPosition;
		vecPos.y = fY;
		trans.localPosition = vecPos;
	}
}
