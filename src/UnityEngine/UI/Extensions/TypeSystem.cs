/*
 * Finds the element type of a sequence type by searching arrays, generic arguments, interfaces and
 * base types for an IEnumerable<T> it implements, and checks by name for the non-generic
 * enumerable and collection interfaces.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
	/**
	 * helpers to inspect enumerable and collection types
	 */
	internal static class TypeSystem
	{
		internal static Type GetElementType(Type seqType)
		{
			Type _enumerable = FindIEnumerable(seqType);
			// A type with no IEnumerable<T>, such as string, comes back unchanged.
			if (_enumerable == null)
				return seqType;
			return _enumerable.GetGenericArguments()[0];
		}

		private static Type FindIEnumerable(Type seqType)
		{
			// String is excluded so it is not treated as a sequence of char.
			if (seqType == null || seqType == typeof(string))
				return null;

			if (seqType.IsArray)
				return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());

			if (seqType.IsGenericType)
			{
				// For example, List<int> yields IEnumerable<int>, to which List<int> is
				// assignable.
				foreach (Type _arg in seqType.GetGenericArguments())
				{
					Type _enumerable = typeof(IEnumerable<>).MakeGenericType(_arg);
					if (_enumerable.IsAssignableFrom(seqType))
						return _enumerable;
				}
			}

			Type[] _interfaces = seqType.GetInterfaces();
			if (_interfaces != null && _interfaces.Length > 0)
			{
				foreach (Type _interface in _interfaces)
				{
					Type _enumerable = FindIEnumerable(_interface);
					if (_enumerable != null)
						return _enumerable;
				}
			}

			// Object is skipped because it implements no enumerable interface.
			if (seqType.BaseType != null && seqType.BaseType != typeof(object))
				return FindIEnumerable(seqType.BaseType);

			return null;
		}

		public static bool IsEnumerableType(Type type)
		{
			return type.GetInterface("IEnumerable") != null;
		}

		public static bool IsCollectionType(Type type)
		{
			return type.GetInterface("ICollection") != null;
		}
	}
}
