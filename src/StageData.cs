/*
 * Stage layout asset: a list of records, each a cell position and a kind, plus checks on that
 * list. IsFix tells the fixed kinds apart, and IsValid requires distinct cells and exactly one
 * start and one goal.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class StageData : ScriptableObject
{
	/// <summary>
	/// INVALID is the default for new records, and NUM follows the real kinds; IsFix and IsValid
	/// log an error for both.
	/// </summary>
	public enum E_KIND
	{
		INVALID = -1,
		FLOOR,
		KEY_FLOOR,
		START,
		GOAL,
		FIX_FLOOR,
		FIX_KEY_FLOOR,
		FIX_START,
		FIX_GOAL,

		NUM
	}

	[System.Serializable]
	public class Arrangement
	{
		public E_KIND eKind = E_KIND.INVALID;
		public IntVector2 gridPosition;
	}

	public List<Arrangement> m_listArrangement = new List<Arrangement>();

	public static bool IsFix(E_KIND eKind)
	{
		bool bRet = false;

		switch (eKind)
		{
		case E_KIND.FLOOR:
		case E_KIND.KEY_FLOOR:
		case E_KIND.START:
		case E_KIND.GOAL:
			break;
		case E_KIND.FIX_FLOOR:
		case E_KIND.FIX_KEY_FLOOR:
		case E_KIND.FIX_START:
		case E_KIND.FIX_GOAL:
			bRet = true;
			break;
		default:
			Debug.LogError(eKind + "は無効");
			break;
		}

		return bRet;
	}

	public bool IsValid()
	{
		for (int i = 0; i < m_listArrangement.Count; i++)
		{
			// Compares each pair once and stops at the first shared cell.
			for (int j = i + 1; j < m_listArrangement.Count; j++)
			{
				if (m_listArrangement[i].gridPosition.Equals(m_listArrangement[j].gridPosition))
				{
					Debug.LogError(i + "番目と" + j + "番目のgridPositionが重複する.");
					return false;
				}
			}
		}

		int nStartNum = 0;
		int nGoalNum = 0;
		foreach (Arrangement arrangement in m_listArrangement)
		{
			switch (arrangement.eKind)
			{
			case E_KIND.FLOOR:
			case E_KIND.FIX_FLOOR:
				break;
			case E_KIND.KEY_FLOOR:
			case E_KIND.FIX_KEY_FLOOR:
				break;
			case E_KIND.START:
			case E_KIND.FIX_START:
				nStartNum++;
				break;
			case E_KIND.GOAL:
			case E_KIND.FIX_GOAL:
				nGoalNum++;
				break;
			default:
				Debug.LogError(arrangement.eKind + "は無効");
				break;
			}
		}

		// An empty list fails here with zero starts; records of unknown kind are logged but do not
		// fail the check.
		if (nStartNum != 1)
		{
			Debug.LogError(nStartNum + "個のスタートがある");
			return false;
		}

		if (nGoalNum != 1)
		{
			Debug.LogError(nGoalNum + "個のゴールがある");
			return false;
		}


		return true;
	}

	public void AddData(Arrangement data)
	{
		m_listArrangement.Add(data);
	}
}
