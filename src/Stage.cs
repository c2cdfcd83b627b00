/*
 * Holds one stage's layout data and the runtime state of its spawned cubes. Load builds the cubes
 * through ArrangementUtility and pairs each with a StageAddData by index, so m_listAddData[i]
 * belongs to m_StageData.m_listArrangement[i]. The lookups move between records and add data
 * through that shared index. Static helpers convert between grid and world coordinates and map
 * stage ids to names and resource paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stage : MonoBehaviour
{
	public const int INVALID_STAGE_ID = -1;
	public const int STAGE_NUMBER = 60;

	[System.Serializable]
	public class StageAddData
	{
		public StageCube m_StageCube;
		private bool m_bOn;

		public void SetOn()
		{
			m_bOn = true;
		}

		public bool IsOn()
		{
			return m_bOn;
		}
	}

	[SerializeField]
	private StageCube m_PrefabStageCube;

	[SerializeField]
	private StageData m_StageData;

	public List<StageAddData> m_listAddData = new List<StageAddData>();

	public void SetStageData(StageData sd)
	{
		m_StageData = sd;
	}

	public void Load()
	{
		List<StageCube> listCube = ArrangementUtility.Load(m_StageData, m_PrefabStageCube.gameObject, this.transform);
		InitAddData(listCube);
	}

	public StageData.Arrangement GetStartData()
	{
		return m_StageData.m_listArrangement.Find(x => x.eKind == StageData.E_KIND.START || x.eKind == StageData.E_KIND.FIX_START);
	}

	public StageData.Arrangement GetGoalData()
	{
		return m_StageData.m_listArrangement.Find(x => x.eKind == StageData.E_KIND.GOAL || x.eKind == StageData.E_KIND.FIX_GOAL);
	}

	public StageData.Arrangement GetDataAt(IntVector2 grid)
	{
		return m_StageData.m_listArrangement.Find(x => x.gridPosition.Equals(grid));
	}

	public StageData.Arrangement GetData(StageAddData addData)
	{
		// Expects addData to be an entry of m_listAddData; its index there is the index of its
		// record.
		int nIndex = m_listAddData.IndexOf(addData);
		return m_StageData.m_listArrangement[nIndex];
	}

	private void InitAddData(List<StageCube> listCube)
	{
		m_listAddData.Clear();

		// Loops over the record count and relies on listCube holding one cube per record in the
		// same order.
		for (int i = 0; i < m_StageData.m_listArrangement.Count; i++)
		{
			StageCube cube = listCube[i];

			StageAddData addData = new StageAddData();
			addData.m_StageCube = cube;

			m_listAddData.Add(addData);
		}
	}

	public StageAddData GetAddDataAt(IntVector2 grid)
	{
		StageData.Arrangement arrangement = GetDataAt(grid);
		if (arrangement == null)
		{
			return null;
		}

		return GetAddData(arrangement);
	}

	public StageAddData GetAddData(StageData.Arrangement arr)
	{
		// arr must be an entry of the arrangement list, since its index there selects the add
		// data.
		int nIndex = m_StageData.m_listArrangement.IndexOf(arr);
		return m_listAddData[nIndex];
	}

	public StageAddData GetStartAddData()
	{
		return GetAddData(GetStartData());
	}

	public StageAddData GetGoalAddData()
	{
		return GetAddData(GetGoalData());
	}

	public int AllKeyNum()
	{
		int nKey = 0;
		foreach (StageData.Arrangement arr in m_StageData.m_listArrangement)
		{
			if (arr.eKind == StageData.E_KIND.KEY_FLOOR || arr.eKind == StageData.E_KIND.FIX_KEY_FLOOR)
			{
				nKey++;
			}
		}

		return nKey;
	}

	public int GotKeyNum()
	{
		int nKey = 0;
		foreach (StageData.Arrangement arr in m_StageData.m_listArrangement)
		{
			if (arr.eKind == StageData.E_KIND.KEY_FLOOR || arr.eKind == StageData.E_KIND.FIX_KEY_FLOOR)
			{
				StageAddData sad = GetAddData(arr);
				if (sad.IsOn())
				{
					nKey++;
				}
			}
		}

		return nKey;
	}

	public bool IsExistKey()
	{
		return GotKeyNum() < AllKeyNum();
	}


	public static Vector3 GridToPosition(IntVector2 gridPosition, float fY = 0f)
	{
		// Grid x maps to world x and grid y to world z, all scaled by GRID_SIZE; fY is scaled too,
		// so grid (2,3) becomes (2,0,3) times GRID_SIZE.
		return new Vector3(gridPosition.x, fY, gridPosition.y) * Defines.Game.GRID_SIZE;
	}

	public static IntVector2 PositionToGrid(Vector3 position)
	{
		// Reverses GridToPosition and rounds to the nearest cell, so an x of 2.4 grid sizes gives
		// cell 2; world y is ignored.
		return new IntVector2(Mathf.RoundToInt(position.x / Defines.Game.GRID_SIZE), Mathf.RoundToInt(position.z / Defines.Game.GRID_SIZE));
	}

	public static bool IsValidStageID(int nStageID)
	{
		if (0 <= nStageID && nStageID < STAGE_NUMBER)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static string GetStageName(int nStageID)
	{
		// Ids are zero-based and names one-based: id 0 gives "Stage1".
		return "Stage" + (nStageID + 1);
	}

	public static StageData GetStageData(int nStageID)
	{
		// The id is zero-padded to four digits, so id 7 loads StageData/SD_0007 from Resources.
		string strPath = "StageData/SD_" + nStageID.ToString("d4");
		return Resources.Load<StageData>(strPath);
	}

}
