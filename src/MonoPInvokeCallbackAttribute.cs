using System;
/// iOS で必要な Attribute です。
/// -> http://docs.unity3d.com/ScriptReference/MonoPInvokeCallbackAttribute.html
///    If used with IL-to-C++, methods marked with this attribute can be called from native code.
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	// -- Constructor -------------------------------------
	public MonoPInvokeCallbackAttribute( System.Type type ) { }
}
