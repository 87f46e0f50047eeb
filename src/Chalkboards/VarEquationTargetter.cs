using SeltaVel.Common.ChalkBoards;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation.Widgets;
using JetBrains.Annotations;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Var for equation's targetter - defines a "target" for the output of an equation,
    /// for instance triggering an action on another cell in the chalkboard, setting a
    /// property in a controller, or triggering anvil work. Each targetter is designed for
    /// an individual use or class of users, and are detected via scraping - alternatives
    /// can be designed by the class user easily. Note, this class extends Var, not VarEquation.
    /// </summary>
    /// <typeparam name="T">The target type this targets.</typeparam>
    public abstract class VarEquationTargetter<T> : Var<int>, ITargetter
    {
        /// <summary>
        /// The target of the equation. 
        /// </summary>
        
        [CanBeNull]
        public T Target { get; private set; }
        
        /// <summary>
        /// The current target - a description of the method which will receive the result of
        /// the equation, including its name and description.
        /// </summary>
        private Target _currentTarget = null;

        /// <summary>
        /// The parameters of the method invocation - since only one parameter should be
        /// taken (of the equation's value) this is initialised once and always referred
        /// to as a "holder".
        /// </summary>
        private object[] _params = new object[1];
        
        protected VarEquationTargetter(int initial) : base(initial)
        {
        }

        /// <summary>
        /// Attaches this targetter - set's the target, links the OnEvaluate method of the
        /// targetter to this the source equation, and changes its name to "Targetted",
        /// setting the equation property to this targetter (such that this set can be
        /// accessed from the equation itself).
        /// </summary>
        /// <param name="target"></param>
        /// <param name="eq"></param>
        public void Attach(T target, VarEquation eq)
        {
            // OnEvaluate replaces any earlier action on the equation, so one equation has at most
            // one targetter.
            Target = target;
            eq.OnEvaluate = OnEvaluate;
            eq.MyName = "Targetted";
            eq.Targetter = this;
        }

        /// <summary>
        /// On user changing the destination of this targetter (via drop down menu),
        /// gets this change and sets the current target.
        /// </summary>
        protected override void InherentChangeCallback()
        {
            // Us is the chosen drop-down index; an index with no target leaves the targetter doing
            // nothing.
            if (Targettings.GetTargets(this).GetTarget(Us, out var target))
                _currentTarget = target;
            else
                _currentTarget = null;
        } 
        
        /// <summary>
        /// Gets and returns the name of the targetter.
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return _currentTarget != null ? _currentTarget.Attribute.Name : "Untargetted";
        }

        /// <summary>
        /// Gets and returns the description of the targetter. 
        /// </summary>
        public string GetDescription()
        {
            return _currentTarget != null ? _currentTarget.Attribute.Description : "Untargetted";
        }

        /// <summary>
        /// Method to be called when the targetted equation is evaluated. Takes one parameter,
        /// the evaluated result of the equation, and invokes the method info of the current
        /// target with it (if none, it does nothing).
        /// </summary>
        /// <param name="d"></param>
        private void OnEvaluate(double d)
        {
            if (_currentTarget != null)
            {
                // The single-slot array is reused on each call, so calls must not overlap.
                _params[0] = d;
                // Targets are invoked on the targetter itself, so target methods must be declared
                // on the targetter type and take one double.
                _currentTarget.Info.Invoke(this, _params);
            }
        }

        /// <summary>
        /// Nil targetter - a misnomer, this is equivalent of just not taking the result of the
        /// targetted equation.
        /// </summary>
        [LocalTargetScrapedAttribute(0, "###Chalkboards_VarEquationTargetter.Attribute_NoLink", "No link", "The equation's evaluated output will not be used for anything")]
        public void Null(double d)
        {
        }
    }
}
