// Stand-in for the CrossPlatformInputManager of Unity's Standard Assets (outside code, not the
// project's own): a small working replacement holding virtual buttons and axes by name, set by the
// on-screen pad and the host.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static Dictionary<string, bool> m_dicButton = new Dictionary<string, bool>();
		private static Dictionary<string, int> m_dicButtonDownFrame = new Dictionary<string, int>();
		private static Dictionary<string, float> m_dicAxis = new Dictionary<string, float>();

		public static bool GetButton(string strName)
		{
			// An unset string field is null here (Unity would give ""), and counts as an unknown name.
			bool bPressed;
			return strName != null && m_dicButton.TryGetValue(strName, out bPressed) && bPressed;
		}

		/// <summary>
		/// True only in the frame after SetButtonDown: the pad is pressed between frames.
		/// </summary>
		public static bool GetButtonDown(string strName)
		{
			int nFrame;
			return strName != null && m_dicButtonDownFrame.TryGetValue(strName, out nFrame) && nFrame == Time.frameCount - 1;
		}

		public static float GetAxis(string strName)
		{
			float fValue;
			if (strName != null && m_dicAxis.TryGetValue(strName, out fValue))
			{
				return fValue;
			}
			return 0f;
		}

		public static void SetButtonDown(string strName)
		{
			m_dicButton[strName] = true;
			m_dicButtonDownFrame[strName] = Time.frameCount;
		}

		public static void SetButtonUp(string strName)
		{
			m_dicButton[strName] = false;
		}

		public static void SetAxis(string strName, float fValue)
		{
			m_dicAxis[strName] = fValue;
		}
	}
}
