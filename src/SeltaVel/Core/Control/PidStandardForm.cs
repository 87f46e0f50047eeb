using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Core.Control
{
	/// <summary>
	/// A PID controller in standard form: output = kP·(e + kI·∫e dt + kD·de/dt), where e is the
	/// set point minus the measurement, kI is 1/(integral time) and kD the derivative time.
	/// </summary>
	public class PidStandardForm
	{
		private float _integral;
		private float _lastError;
		private bool _hasLastError;

		[Slider(0, "Proportional gain {0}", "kP: the output per unit of error", 0f, 10f, 0.01f)]
		public VarFloatClamp kP { get; set; } = new VarFloatClamp(1f, 0f, 10f);

		[Slider(1, "Integral gain {0}", "kI: 1 / integral time, in 1/s", 0f, 10f, 0.01f)]
		public VarFloatClamp kI { get; set; } = new VarFloatClamp(0f, 0f, 10f);

		[Slider(2, "Derivative time {0}", "kD: the derivative time, in s", 0f, 10f, 0.01f)]
		public VarFloatClamp kD { get; set; } = new VarFloatClamp(0f, 0f, 10f);

		/// <summary>
		/// Takes one measurement dt seconds after the last and returns the control value. The
		/// first measurement, or one with no time passed, has no derivative term.
		/// </summary>
		public float NewMeasurementUsingDeltaTime(float setPoint, float processVariable, float dt)
		{
			float error = setPoint - processVariable;
			_integral += error * dt;
			float derivative = _hasLastError && dt > 0f ? (error - _lastError) / dt : 0f;
			_lastError = error;
			_hasLastError = true;
			return (float)kP * (error + (float)kI * _integral + (float)kD * derivative);
		}
	}
}
