using UnityEngine;

/// <summary>
/// シーンをまたいで一つだけ存在するコンポーネント。
/// instance は見つからなければ自分でGameObjectを作る。
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance;

	public static T instance
	{
		get
		{
			// Unity's == treats a destroyed object as null, so a destroyed instance is replaced.
			if (m_instance == null)
			{
				m_instance = FindObjectOfType<T>();
				if (m_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					m_instance = obj.AddComponent<T>();
				}
				DontDestroyOnLoad(m_instance.gameObject);
			}
			return m_instance;
		}
	}

	/// <summary>
	/// 生きているインスタンスが無ければtrue（作成はしない）
	/// </summary>
	public static bool IsNull()
	{
		return m_instance == null && FindObjectOfType<T>() == null;
	}
}
