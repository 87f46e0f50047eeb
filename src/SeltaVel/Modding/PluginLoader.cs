using System;
using System.Collections.Generic;
using System.Reflection;

namespace SeltaVel.Modding
{
	/// <summary>
	/// Finds the construct modules in the assemblies registered with it.
	/// </summary>
	public class PluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public PluginClasses Classes { get; } = new PluginClasses();

		/// <summary>
		/// Adds each concrete type of the assembly that carries [ConstructModule], its own or a
		/// base's: IMain types as main-construct modules, other IAll types as all-construct ones.
		/// </summary>
		public void Register(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				var attribute = type.GetCustomAttribute<ConstructModuleAttribute>(true);
				if (attribute == null || type.IsAbstract || type.ContainsGenericParameters) continue;
				var pair = new KeyValuePair<ConstructModuleAttribute, Type>(attribute, type);
				if (typeof(IMain).IsAssignableFrom(type)) Classes.MainConstructModules.Add(pair);
				else if (typeof(IAll).IsAssignableFrom(type)) Classes.AllConstructModules.Add(pair);
			}
		}

		public class PluginClasses
		{
			public List<KeyValuePair<ConstructModuleAttribute, Type>> MainConstructModules { get; } = new List<KeyValuePair<ConstructModuleAttribute, Type>>();

			public List<KeyValuePair<ConstructModuleAttribute, Type>> AllConstructModules { get; } = new List<KeyValuePair<ConstructModuleAttribute, Type>>();
		}
	}
}
