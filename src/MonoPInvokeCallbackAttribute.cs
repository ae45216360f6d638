/*
 * Declares an attribute that takes a Type and stores nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
		public MonoPInvokeCallbackAttribute (Type type)
		{
		}
}
