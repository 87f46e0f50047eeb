using System;
using System.Collections.Generic;

namespace SeltaVel.Core.Collections
{
	/// <summary>
	/// Modules keyed by their own type, and found again by their full or restricted interface.
	/// </summary>
	public class DictionaryOfTypedTypesWithConstructor2<TModule, TFull, TRestricted>
	{
		protected readonly Dictionary<Type, TModule> _dictionary = new Dictionary<Type, TModule>();

		protected readonly Dictionary<Type, TFull> _dictionaryInterface = new Dictionary<Type, TFull>();

		protected readonly Dictionary<Type, TRestricted> _dictionaryOfInterfaceLow = new Dictionary<Type, TRestricted>();

		public bool IsExist(Type type)
		{
			return _dictionary.ContainsKey(type);
		}

		public void Add(TModule module, Type fullInterface, TFull full, Type restrictedInterface, TRestricted restricted)
		{
			_dictionary.Add(module.GetType(), module);
			_dictionaryInterface[fullInterface] = full;
			_dictionaryOfInterfaceLow[restrictedInterface] = restricted;
		}

		/// <summary>
		/// The module registered under this interface, full or restricted; null if there is none.
		/// </summary>
		public object Get(Type interfaceType)
		{
			if (_dictionaryInterface.TryGetValue(interfaceType, out TFull full)) return full;
			return _dictionaryOfInterfaceLow.TryGetValue(interfaceType, out TRestricted restricted) ? restricted : null;
		}
	}
}
