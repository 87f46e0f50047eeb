using System;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Help;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Call info for generic methods. Can be used to call the method.
    /// </summary>
    public class ChalkboardMethodCallInfo : CallInfo<MethodInfo>, IChalkboardMethodCallInfo
    {
        
        /// <summary>
        /// The allowable types for double conversion.
        /// </summary>
        private static Type _double = typeof(double);
        
        /// <summary>
        /// The allowable types for float conversion.
        /// </summary>
        private static Type _float = typeof(float);
        
        /// <summary>
        /// The allowable types for int conversion.
        /// </summary>
        private static Type _int = typeof(int);
        
        /// <summary>
        /// The types of the inputs to the method.
        /// </summary>
        private readonly Type[] _inputTypes;
        
        /// <summary>
        /// The attribute for the method, which stores information such as:
        ///  * inputs descriptions
        ///  * a description of the method itself.
        /// </summary>
        private readonly LocalChalkboardMethodScrapedAttribute _attribute;

        /// <summary>
        /// Evaluates the method with the inputs supplied as an array of doubles. 
        /// </summary>
        /// <param name="arguments">The doubles input to this method.</param>
        public double CallMethod(double[] arguments)
        {
            // Each double argument is converted to the parameter's declared type, since reflection
            // invoke does not widen or narrow boxed numbers.
            var cArgs = new object[arguments.Length];
            // The loop follows the argument count; more arguments than parameters would index past
            // the input types array.
            for (var ii = 0; ii < arguments.Length; ii++)
            {
                if(_inputTypes[ii] == _double)
                    cArgs[ii] = arguments[ii];
                if (_inputTypes[ii] == _float)
                    cArgs[ii] = (float) arguments[ii];
                if (_inputTypes[ii] == _int)
                    cArgs[ii] = arguments[ii].DoubleToInt();
            }
            return Convert.ToDouble(Info.Invoke(Obj, cArgs));
        }

        /// <summary>
        /// The number of arguments taken by the scraped method.
        /// </summary>
        public int Arguments => _inputTypes.Length;

        public ChalkboardMethodCallInfo(object obj, MethodInfo info, LocalChalkboardMethodScrapedAttribute attribute) : base(obj, info)
        {
            _attribute = attribute;
            // Parameter types are cached once so each call avoids asking reflection again.
            var inputs = Info.GetParameters();
            _inputTypes = new Type[inputs.Length];
            for (var ii = 0; ii < inputs.Length; ii++) _inputTypes[ii] = inputs[ii].ParameterType;
        }

        /// <summary>
        /// Describes this method as a string.
        /// </summary>
        /// <param name="name">The name of the method.</param>
        public string DescribeMethod(string name)
        {
            var inType = Info.GetParameters();
            var write = new string[inType.Length];
            for (var ii = 0; ii < inType.Length; ii++)
            {
                if (_attribute != null)
                {
                    // Input descriptions are looked up by parameter index, which relies on the
                    // count check done when the method was registered.
                    write[ii] = "<color=cyan>" + inType[ii].ParameterType.Name +
                                "</color> <color=orange>" + _attribute.GetInputString(ii) +
                                "</color>";
                }
                else
                {
                    write[ii] = "<color=cyan>" + inType[ii].ParameterType.Name + "</color>";
                }
            }
            if(_attribute != null)
                return "<b>" + name + "</b> (" + write.ToList().CommaSeparate(s => s) + ")\n" + _attribute.Description;
            return "<b>" + name + "</b> " + write.ToList().CommaSeparate(s => s);
        }
    }
}
