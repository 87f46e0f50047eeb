using System;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SimpleExpressionEngine;

namespace SeltaVel.Common.ChalkBoards
{

    /// <summary>
    /// A variable for equations - taken by the chalkboard for equations which may
    /// reference each other.
    /// </summary>
    public class VarEquation : VarString, IChalkboardPropertyCallInfo
    {
        
        /// <summary>
        /// This variable's context.
        /// </summary>
        private IContext _context;

        /// <summary>
        /// The name of this variable/equation.
        /// </summary>
        public string MyName { get; set; } = "Unknown";

        /// <summary>
        /// The parsed version of this equation (input string after processing).
        /// </summary>
        public Node Parsed { get; private set; }
        
        /// <summary>
        /// Storage for an error if an equation is badly formatted.
        /// </summary>
        public string ErrorString = null;

        /// <summary>
        /// The time this equation was last evalauted.
        /// </summary>
        private float _timeOfEval = -1;
        
        /// <summary>
        /// The targetter of this equation - a target to which the result of this
        /// equation's result is used to set a property with.
        /// </summary>
        public ITargetter Targetter {get;set;}
        
        /// <summary>
        /// OnEvaluate action which may be set for the hostee of this equation.
        /// Currently only passes the final result of the equation to this action.
        /// </summary>
        public Action<double> OnEvaluate = null;
        
        
        /// <summary>
        /// The configure context method, used for the secondary constructor which
        /// does not provide context in the constructor.
        /// </summary>
        /// <param name="name">The name of the variable/equation.</param>
        /// <param name="context">The context of the variable/equation.</param>
        public void ConfigureContext(string name, IContext context)
        {
            // Setting the context then re-parsing means an equation can only use names already
            // added to the context.
            MyName = name;
            _context = context;
            InherentChangeCallback();
        }

        /// <summary>
        /// Determines if this variable has an error or not.
        /// </summary>
        public bool HasError => ErrorString != null;

        public VarEquation(string str, int maxLength = 100) : base(str, maxLength)
        {
        }
        
        /// <summary>
        /// Allows variables of this type to be separated from "regular" equation
        /// properties (for instance they are skipped when enumerating the properties
        /// of a context).
        /// </summary>
        public bool IsCustom => true;

        /// <summary>
        /// Parses this equation when it is changed in some fashion. If the equation
        /// has no text, resets the parsed field and sets an error. If the equation
        /// is invalid, resets the parsed value and sets an error.
        /// </summary>
        protected override void InherentChangeCallback() 
        {
            ErrorString = null;
            // IsNullOrWhiteSpace already covers empty and null, so blank text always gives the
            // "Nothing to equate" error.
            if (string.IsNullOrEmpty(Us) || string.IsNullOrWhiteSpace(Us))
            {
                Parsed = null;
                ErrorString = "Nothing to equate";
                return;
            }

            try
            {
                var parser = new Parser(new Tokenizer(new System.IO.StringReader(Us)));
                // Before ConfigureContext the context is null, so the parser gets null name lists.
                parser.AvailableMethods = _context?.GetAvailableMethods();
                parser.AvailableProperties = _context?.GetAvailableProperties(); 
                Parsed = parser.ParseExpression();
            }
            catch (Exception exception)
            {
                Parsed = null;
                // Any parse exception becomes the shown error, and Parsed is cleared so evaluation
                // yields 0.
                ErrorString = exception.Message;
            }
        }

        /// <summary>
        /// Describes this equation as a string. If the equation is invalid, displays
        /// this information. If the equation has not been evaluated, displays this
        /// information. If the equation has been evaluated, displays the evaluated
        /// result, and the time since evaluation (if over 1 second).
        /// </summary>
        public string Describe()
        {
            if (HasError) return ErrorString;
            // A time of -1 marks an equation that was never evaluated.
            if (_timeOfEval == -1) return "Not yet evaluated";
            var time = GameTimer.Instance.TimeCache - _timeOfEval;
            // The age shows only above one second, rounded; for example 3.6 seconds shows as "(4s
            // ago)".
            return time > 1 ? $"=<b>{EvaluatedResult}</b> ({Math.Round(time)}s ago)" : $"=<b>{EvaluatedResult}</b>";
        } 
        
        /// <summary>
        /// The result of the last evaluation, passed on to the targetter.
        /// </summary>
        public double EvaluatedResult { get; private set; }

        /// <summary>
        /// Evaluates the equation in the given context.
        /// </summary>
        /// <param name="context">The context of this equation.</param>
        public void Evaluate(IContext context)
        {
            // The time is taken before evaluating, so it is recorded even if Eval throws.
            _timeOfEval = GameTimer.Instance.TimeCache;
            // An unparsed or erroneous equation evaluates to 0, and that 0 is still passed to
            // OnEvaluate.
            EvaluatedResult = Parsed?.Eval(context) ?? 0;
            OnEvaluate?.Invoke(EvaluatedResult);
        }

        /// <summary>
        /// Gets the evaluated result.
        /// </summary>
        /// <returns>The property as a double.</returns>
        public double GetProperty() => EvaluatedResult;

        /// <summary>
        /// Describes the property.
        /// </summary>
        /// <returns>The property description as a string.</returns>
        public string DescribeProperty() => MyName;
    }
}
