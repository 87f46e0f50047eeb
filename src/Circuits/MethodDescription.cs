/*
 * Wraps a reflected method with the object it is called on, its parameter types and its
 * descriptive attributes, and works out how its return type is obtained. By default the return
 * type is the method's declared return type. When a GenericReturnAttribute is present, a public
 * method or property named by it on the target instance is bound as a Func<Type> instead, and
 * HasReturnTypeGetter is set. Without that attribute, a method whose return type is a generic
 * parameter matching none of its argument types is marked invalid and an error is logged.
 */
using System;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Logger;

namespace SeltaVel.Common.Circuits {
    public class MethodDescription {
        public Func<Type> GetReturnType { get; private set; }
        public Type[] ArgumentTypes { get; private set; }
        public MethodInfo GenericMethod { get; private set; }
        public object TargetInstance { get; set; }
        public bool IsConstant { get; protected set; }
        public bool Valid { get; protected set; } = true;
        public bool HasReturnTypeGetter { get; protected set; }

        public IAttributeWithDescription DescriptionAttribute { get; set; }
        public IAttributeWithData InputsAttribute { get; set; }

        public MethodDescription(object targetInstance, MethodInfo method, bool isConstant) {
            // Captures the method, so each call reports the declared return type; a bound getter
            // may replace this further down.
            GetReturnType = () => method.ReturnType;
            ArgumentTypes = method.GetParameters().Select(argument => argument.ParameterType).ToArray();
            GenericMethod = method;
            TargetInstance = targetInstance;
            IsConstant = isConstant;
            HasReturnTypeGetter = false;
            // Prefers MethodAttribute and falls back to LocalPropertyScrapedAttribute; the result
            // is null when neither is present.
            DescriptionAttribute = method.GetCustomAttribute<MethodAttribute>() ?? (IAttributeWithDescription)method.GetCustomAttribute<LocalPropertyScrapedAttribute>();
            InputsAttribute = method.GetCustomAttribute<MethodAttribute>();


            GenericReturnAttribute attribute = method.GetCustomAttribute<GenericReturnAttribute>();
            if (attribute == null) {
                if (method.ReturnType.IsGenericParameter) {
                    bool isPossibleReturnType = false;
                    foreach (Type possibleReturnType in ArgumentTypes) {
                        // A generic return type counts as deducible only when the very same
                        // generic parameter appears as an argument type, so it can be inferred
                        // from that argument.
                        if (possibleReturnType == GetReturnType()) {
                            isPossibleReturnType = true;
                            break;
                        }
                    }
                    if (!isPossibleReturnType) {
                        Valid = false;
                        AdvLogger.LogError($"You have a method ({method}) with a generic return type that can't be deduced", LogOptions.LogInDefaultLogOnly);
                    }
                }
            }
            else {
                // Tries a method of that name first, then a property's getter; the delegate is
                // bound to targetInstance, so the reported type can change whenever that
                // instance's state changes.
                MethodInfo getReturnTypeMethod = targetInstance.GetType().GetMethod(attribute.TypeGetterName);
                if (getReturnTypeMethod == null) {
                    getReturnTypeMethod = targetInstance.GetType().GetProperty(attribute.TypeGetterName)?.GetMethod;
                }
                if (getReturnTypeMethod == null) {
                    Valid = false;
                    AdvLogger.LogError($"You have a method ({method}) with a type getter that doesn't exist ({attribute.TypeGetterName})", LogOptions.LogInDefaultLogOnly);
                }
                else {
                    HasReturnTypeGetter = true;
                    GetReturnType = (Func<Type>)getReturnTypeMethod.CreateDelegate(typeof(Func<Type>), targetInstance);
                }
            }
        }
    }
}
