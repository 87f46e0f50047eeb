using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Logger;
using SimpleExpressionEngine;

namespace SeltaVel.Common.ChalkBoards
{
    
    /// <summary>
    /// Enhancement of Barebones reflection context that allows for custom interfaces
    /// and requires attributes for naming consistency.
    /// </summary> 
    public class AdvReflectionContext : IContext
    {
        
        /// <summary>
        /// Allowed input for methods - doubles, floats, and ints.
        /// </summary>
        private static readonly HashSet<Type> OkayInputTypes;

        /// <summary>
        /// Allowed output for methods - doubles, floats, and ints.
        /// </summary>
        private static readonly HashSet<Type> OkayOutputTypes;

        static AdvReflectionContext()
        {
            OkayInputTypes = new HashSet<Type>();
            OkayOutputTypes = new HashSet<Type>();
            OkayInputTypes.Add(typeof(double));
            OkayInputTypes.Add(typeof(float));
            OkayInputTypes.Add(typeof(int));
            OkayOutputTypes.Add(typeof(double));
            OkayOutputTypes.Add(typeof(float));
            OkayOutputTypes.Add(typeof(int));
        }

        /// <summary>
        /// The available methods store - holds the available methods - accessible with
        /// the function name.
        /// </summary>
        private Dictionary<string, IChalkboardMethodCallInfo> _methods = new Dictionary<string, IChalkboardMethodCallInfo>();

        /// <summary>
        /// The available properties store - holds the available properties - accessible
        /// with the name.
        /// </summary>
        private Dictionary<string, IChalkboardPropertyCallInfo> _properties = new Dictionary<string, IChalkboardPropertyCallInfo>();

        /// <summary>
        /// Gets the names of all the methods available, together with the number of
        /// arguments they take.
        /// </summary>
        /// <returns>A dictionary of all the methods and their arguments.</returns>
        public Dictionary<string, int> GetAvailableMethods()
        {
            var retVal = new Dictionary<string, int>();
            foreach (var kvp in _methods)
                retVal[kvp.Key] = kvp.Value.Arguments;
            return retVal;
        }

        /// <summary>
        /// Gets a list of the names of all the available properties.
        /// </summary>
        /// <returns>The list of the names of all the available properties.</returns>
        public List<string> GetAvailableProperties()
        {
            return _properties.Keys.ToList();
        }

        /// <summary>
        /// Queries the supplied object for all methods and properties (respecting certain
        /// attributes). Methods which do not return or accept the valid data are logged
        /// as warnings.
        /// </summary>
        /// <param name="obj">The object whose properties and methods will be introspected.</param>
        public void AddContext(object obj)
        {
            // Only the runtime type is scanned, so members declared on a subclass are found even
            // when the object is passed as a base type.
            var info = obj.GetType();

            // Only public instance methods qualify; static methods are never registered, even with
            // the attribute.
            var methods = info.GetMethods(BindingFlags.Instance | BindingFlags.Public);
            
            foreach (var method in methods)
            {
                var attribute = method.GetCustomAttribute<LocalChalkboardMethodScrapedAttribute>();
                if (attribute != null)
                {
                    if (OkayOutputTypes.Contains(method.ReturnType))
                    {
                        var ins = method.GetParameters();

                        // The attribute's input description count must equal the parameter count,
                        // so every argument the UI lists has a description at the matching index.
                        if (ins.Length == attribute.GetLength())
                        {
                            // A method is kept only if its return type and every parameter are
                            // double, float or int; a method with one bad parameter is skipped
                            // whole.
                            if (ins.All(t => OkayInputTypes.Contains(t.ParameterType)))
                                _methods[method.Name] = new ChalkboardMethodCallInfo(obj, method,
                                    attribute);
                            else
                                AdvLogger.LogWarning(
                                    String.Format(
                                        "You have a method ({0}) with the wrong types of input= {1}", method,
                                        ins));
                        }
                        else
                        {
                            AdvLogger.LogWarning(
                                String.Format(
                                    "You have a method ({0}) with the wrong number of inputs described", method));
                        }
                    }
                    else
                        AdvLogger.LogWarning(String.Format("You have a method ({0}) with the wrong type of output {1}",
                            method, method.ReturnType));
                }
            }

            // Properties need no attribute to be exposed; any public numeric property is
            // registered, and the attribute may be null.
            var properties = info.GetProperties();
            foreach (var property in properties)
            {
                if (property.PropertyType == typeof(double) || property.PropertyType == typeof(float) ||
                    property.PropertyType == typeof(int))
                {
                    var attribute = property.GetCustomAttribute<LocalChalkboardPropertyScrapedAttribute>();
                    // Keys are plain member names, so a later object with a same-named member
                    // replaces the earlier entry; the last AddContext call wins.
                    _properties[property.Name] = new ChalkboardPropertyCallInfo(obj, property, attribute);
                }
                else if (property.PropertyType == typeof(VarEquation))
                {
                    // A VarEquation property is stored as the equation object itself, so other
                    // equations read its last evaluated result, not a live value.
                    _properties[property.Name] = (VarEquation)property.GetValue(obj);
                }
            }
        }

        /// <summary>
        /// Resolves a variable by name.
        /// </summary>
        /// <param name="name">The variable to resolve.</param>
        /// <returns>The variable's value.</returns>
        public double ResolveVariable(string name)
        {
            // Properties and methods live in separate dictionaries, so a name can be both a
            // variable and a function.
            if (_properties.TryGetValue(name, out var retVal))
                return retVal.GetProperty();
            throw new System.IO.InvalidDataException("Unknown variable : '" + name + "'");
        }

        /// <summary>
        /// Calls the given function.
        /// </summary>
        /// <param name="name">The name of the function to call.</param>
        /// <param name="arguments">The function arguments.</param>
        /// <returns>The result of the function.</returns>
        public double CallFunction(string name, double[] arguments)
        {
            if (_methods.TryGetValue(name, out var retVal)) return retVal.CallMethod(arguments);
            throw new System.IO.InvalidDataException("Unknown function: '" + name + "'");
        }
        
        /// <summary>
        /// Enumerates the descriptions of all the methods.
        /// </summary>
        /// <returns>An enumeration of the descriptions and arguments taken.</returns>
        public IEnumerable<string> EnumerateMethods()
        {
            foreach (var methodPair in _methods)
            {
                var description = methodPair.Value.DescribeMethod(methodPair.Key);
                // The method is described under its dictionary key, which is the method name.
                yield return description;
            }
        }

        /// <summary>
        /// Enumerates the property call info of all the non-custom properties used in
        /// this context.
        /// </summary>
        /// <returns>An enumeration of the available properties and their call info.</returns>
        public IEnumerable<IChalkboardPropertyCallInfo> EnumerateProperties()
        {
            foreach (var propertyPair in _properties)
            {
                // Equations are skipped here, so only reflected numeric properties are listed.
                if (propertyPair.Value.IsCustom)
                    continue;
                yield return propertyPair.Value;
            }
        }
    }
}
