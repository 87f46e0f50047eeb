/*
 * Wraps a constant or a function of the focus in a getter. Constants become VSA getters that
 * return the captured value on every call, and functions become VS getters that call the function
 * with the subject.
 */
using System;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Getters
{
	/// <summary>
	/// Makes getters from a constant or from a function of the focus.
	/// </summary>
	public static class M
	{
		/// <summary>
		/// Through IVS's contravariant focus, these object-focused getters fit a focus of any type.
		/// </summary>
		public static IVS<string, object> m(string value) => new VSA<string, object>(() => value);

		public static IVS<float, object> m(float value) => new VSA<float, object>(() => value);

		public static IVS<ITip, object> m(ITip value) => new VSA<ITip, object>(() => value);

		/// <summary>
		/// In these generic constant overloads no argument fixes T, so it is given explicitly, as
		/// in M.m&lt;T&gt;("Delete").
		/// </summary>
		public static IVS<string, T> m<T>(string value) => new VSA<string, T>(() => value);

		public static IVS<float, T> m<T>(float value) => new VSA<float, T>(() => value);

		public static IVS<ITip, T> m<T>(ITip value) => new VSA<ITip, T>(() => value);

		public static IVS<string, T> m<T>(Func<T, string> fn) => new VS<string, T>(fn);

		public static IVS<float, T> m<T>(Func<T, float> fn) => new VS<float, T>(fn);

		public static IVS<bool, T> m<T>(Func<T, bool> fn) => new VS<bool, T>(fn);

		public static IVS<Color, T> m<T>(Func<T, Color> fn) => new VS<Color, T>(fn);

		public static IVS<ITip, T> m<T>(Func<T, ITip> fn) => new VS<ITip, T>(fn);
	}
}
