using System;

namespace SeltaVel.Modding
{
	/// <summary>
	/// Marks a construct module for the plugin loader, with the interfaces it is registered under.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class ConstructModuleAttribute : Attribute
	{
		public ConstructModuleAttribute(Type fullInterface, Type restrictedInterface)
		{
			FullInterface = fullInterface;
			RestrictedInterface = restrictedInterface;
		}

		public Type FullInterface { get; }

		public Type RestrictedInterface { get; }

		public bool OnClient { get; set; }

		public override string ToString()
		{
			return FullInterface.Name;
		}
	}
}
