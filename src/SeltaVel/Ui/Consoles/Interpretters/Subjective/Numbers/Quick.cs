using System;
using System.Reflection;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers
{
	/// <summary>
	/// Elements bound to a property of an object, named by a function. The element's subject is
	/// the property's value; its text, tip and range come from the property's attribute (Slider
	/// for sliders, Variable for toggles). A slider's name is a format: {0} is the value, passed
	/// through the given function if any; for a pair {0} and {1} are the lower and upper value.
	/// </summary>
	public static class Quick
	{
		public static SubjectiveFloatClampedWithBar<Var<float>> Slider<T>(T obj, Func<T, string> property, Func<float, string> fnValue)
		{
			PropertyInfo info = Property(obj, property);
			SliderAttribute a = info.GetCustomAttribute<SliderAttribute>();
			return new SubjectiveFloatClampedWithBar<Var<float>>(M.m<Var<float>>(a.Min), M.m<Var<float>>(a.Max), M.m<Var<float>>(I => I.Us), M.m<Var<float>>(a.Step), (Var<float>)info.GetValue(obj), Label(a.Name, fnValue), (I, f) => I.Us = f, null, M.m<Var<float>>(new ToolTip(a.Description)));
		}

		/// <summary>
		/// The bar is drawn from the middle of the range.
		/// </summary>
		public static SubjectiveFloatClampedWithBarFromMiddle<Var<float>> SliderFromMiddle<T>(T obj, Func<T, string> property, Func<float, string> fnValue)
		{
			PropertyInfo info = Property(obj, property);
			SliderAttribute a = info.GetCustomAttribute<SliderAttribute>();
			return new SubjectiveFloatClampedWithBarFromMiddle<Var<float>>(M.m<Var<float>>(a.Min), M.m<Var<float>>(a.Max), M.m<Var<float>>(I => I.Us), M.m<Var<float>>(a.Step), M.m<Var<float>>((a.Min + a.Max) / 2f), (Var<float>)info.GetValue(obj), Label(a.Name, fnValue), (I, f) => I.Us = f, null, M.m<Var<float>>(new ToolTip(a.Description)));
		}

		public static SubjectiveDoubleNubBar DoubleNubBar<T>(T obj, Func<T, string> property, Func<float, string> fnValue = null)
		{
			PropertyInfo info = Property(obj, property);
			SliderAttribute a = info.GetCustomAttribute<SliderAttribute>();
			Func<float, string> show = fnValue ?? TextFrame.Number;
			return new SubjectiveDoubleNubBar((VarVector2PairClamp)info.GetValue(obj), a.Min, a.Max, a.Step, M.m<VarVector2PairClamp>(I => string.Format(a.Name, show(I.Lower), show(I.Upper))), M.m<VarVector2PairClamp>(new ToolTip(a.Description)));
		}

		public static SubjectiveToggle<Var<bool>> Toggle<T>(T obj, Func<T, string> property)
		{
			PropertyInfo info = Property(obj, property);
			VariableAttribute a = info.GetCustomAttribute<VariableAttribute>();
			return SubjectiveToggle<Var<bool>>.Quick((Var<bool>)info.GetValue(obj), a.Name, new ToolTip(a.Description), (I, b) => I.Us = b, I => I.Us);
		}

		private static PropertyInfo Property<T>(T obj, Func<T, string> property) => obj.GetType().GetProperty(property(obj));

		private static IVS<string, Var<float>> Label(string name, Func<float, string> fnValue)
		{
			Func<float, string> show = fnValue ?? TextFrame.Number;
			return M.m<Var<float>>(I => string.Format(name, show(I.Us)));
		}
	}
}
