public static class AndroidUtility
{
	public static class Permission
	{
		public static bool Check(string strPermission)
		{
#if UNITY_ANDROID && !UNITY_EDITOR
			return UnityEngine.Android.Permission.HasUserAuthorizedPermission(strPermission);
#else
			// Android以外には実行時に拒否される権限が無い
			return true;
#endif
		}
	}
}
