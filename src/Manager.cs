using UnityEngine;

/// <summary>
/// InitializeControl から Setup を呼ばれて初期化するマネージャー
/// </summary>
public class Manager<T> : SingletonMono<T> where T : MonoBehaviour
{
	public void Setup()
	{
		InitializeInternal();
	}

	protected virtual void InitializeInternal()
	{
	}
}
