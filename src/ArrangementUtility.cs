/*
 * Builds a stage's cubes from its arrangement records and can remove them again. Load creates one
 * cube per record, in list order, so the returned list shares its indexes with
 * data.m_listArrangement; Stage pairs cubes and records by that index. Each cube gets its
 * decoration for its kind (key, goal effect, fixed material) right after it is created.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ArrangementUtility
{
	public static List<StageCube> Load(StageData data, GameObject prefab, Transform parent = null)
	{
		List<StageCube> listCube = new List<StageCube>();

		StageCube stageCubePrefab = prefab.GetComponent<StageCube>();

		for (int i = 0; i < data.m_listArrangement.Count; i++)
		{
			StageData.Arrangement record = data.m_listArrangement[i];
			Debug.Log(i + " record load");

			// The cube is created before its kind is checked, so a record with an unrecognized
			// kind still yields a plain cube and the indexes stay aligned.
			StageCube cube = UnityEngine.Object.Instantiate(stageCubePrefab, Stage.GridToPosition(record.gridPosition), stageCubePrefab.transform.rotation);
			switch (record.eKind)
			{
			case StageData.E_KIND.FLOOR:
				break;
			case StageData.E_KIND.KEY_FLOOR:
				cube.SetKey();
				break;
			case StageData.E_KIND.START:
				break;
			case StageData.E_KIND.GOAL:
				cube.SetGoalFX();
				break;
			case StageData.E_KIND.FIX_FLOOR:
				cube.SetMaterial(StageCube.E_MATERIAL_KIND.FIX);
				break;
			case StageData.E_KIND.FIX_KEY_FLOOR:
				cube.SetMaterial(StageCube.E_MATERIAL_KIND.FIX);
				cube.SetKey();
				break;
			case StageData.E_KIND.FIX_START:
				cube.SetMaterial(StageCube.E_MATERIAL_KIND.FIX);
				break;
			case StageData.E_KIND.FIX_GOAL:
				cube.SetMaterial(StageCube.E_MATERIAL_KIND.FIX);
				cube.SetGoalFX();
				break;
			default:
				Debug.LogError(record.eKind + "は無効");
				break;
			}
			
			if (parent != null)
			{
				// SetParent keeps the world position that was computed from the grid.
				cube.transform.SetParent(parent);
			}

			listCube.Add(cube);
		}

		return listCube;
	}

	public static void DeleteUnits(List<StageCube> units)
	{
		foreach (StageCube cube in units)
		{
			// Only the cube objects are destroyed; the list itself still holds the references.
			UnityEngine.Object.Destroy(cube.gameObject);
		}
	}

}
