namespace SeltaVel.Core.Units
{
	/// <summary>
	/// A mass, held in kilograms. The simulation (rigidbody) mass unit is also the kilogram, so
	/// forces in newtons give accelerations in m/s².
	/// </summary>
	public struct Mass
	{
		private readonly double _kg;

		public Mass(float value, MassUnit unit)
		{
			_kg = value;
		}

		private Mass(double kg)
		{
			_kg = kg;
		}

		public static Mass Zero => new Mass(0.0);

		public double Kg => _kg;

		public double UnitySimulationMass => _kg;

		public static Mass operator +(Mass a, Mass b) => new Mass(a._kg + b._kg);

		public static Mass operator -(Mass a, Mass b) => new Mass(a._kg - b._kg);

		public static Mass operator *(Mass a, double factor) => new Mass(a._kg * factor);

		public override string ToString() => _kg + " kg";
	}
}
