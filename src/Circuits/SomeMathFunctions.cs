/*
 * Instance methods and properties over floats, Vector3 and Quaternion, each tagged with Constant
 * and a scraped attribute giving a key, help text and input names. Plain functions carry
 * LocalMethodScraped, operators carry LocalOperatorScraped with a symbol, precedence and
 * associativity, member-style accessors such as .x carry ObjectProperty, and the constants carry
 * LocalPropertyScraped. Truth values are floats: comparisons and logic return 1 or 0, and any
 * nonzero input counts as true. Trigonometry takes and returns degrees, converted around Mathf's
 * radian functions. No member reads or writes instance state.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SeltaVel.Common.Circuits
{
    /// <summary>
    ///     This code is autoscraped into the mathfunctions list.
    /// </summary>
    public class SomeMathFunctions
    {
        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_SineOfX", "returns the sine of x, where a must be given in degrees",
             "x")]
        public float Sin(float x)
        {
            // Degrees are turned into radians first: Sin(30) computes Mathf.Sin(0.5236), which is
            // about 0.5.
            return Mathf.Sin(x*Mathf.Deg2Rad);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_CosineOfX",
             "returns the cosine of x, where a must be given in degrees", "x")]
        public float Cos(float x)
        {
            // Same conversion as Sin: Cos(60) computes Mathf.Cos(1.0472), which is about 0.5.
            return Mathf.Cos(x*Mathf.Deg2Rad);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_TangentOfX",
             "returns the tangent of x, where a must be given in degrees", "x")]
        public float Tan(float x)
        {
            // Tan(45) computes Mathf.Tan(0.7854), which is about 1.
            return Mathf.Tan(x*Mathf.Deg2Rad);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_SquareRootOfX", "returns the square root of x", "x")]
        public float Sqrt(float x)
        {
            // A negative x gives NaN, which passes on into later operators rather than raising an
            // error.
            return Mathf.Sqrt(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ArcsineInDegreesOfX", "returns the arcsine in degrees of x", "x")]
        public float Asin(float x)
        {
            // The radian result is converted back to degrees, so Asin(1) gives 90; x outside -1..1
            // gives NaN.
            return Mathf.Asin(x)*Mathf.Rad2Deg;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ArccosineInDegreesOfX", "returns the arccosine in degrees of x", "x")]
        public float Acos(float x)
        {
            // Results run from 0 to 180 degrees: Acos(0) gives 90 and Acos(-1) gives 180.
            return Mathf.Acos(x)*Mathf.Rad2Deg;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ArctangentInDegreesOfX", "returns the arctangent in degrees of x", "x")]
        public float Atan(float x)
        {
            // Results lie strictly between -90 and 90 degrees, so the quadrant of a ratio is lost;
            // Atan2 below keeps it.
            return Mathf.Atan(x)*Mathf.Rad2Deg;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_TwoArgumentArctangentInDegreesOfX",
             "returns the two argument arctangent in degrees of y / x", "y", "x")]
        public float Atan2(float y, float x)
        {
            // y comes first, as in Mathf.Atan2: Atan2(1, -1) gives 135 degrees, while Atan(1 / -1)
            // gives -45.
            return Mathf.Atan2(y, x)*Mathf.Rad2Deg;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsERaised", "returns e raised to the power x", "x")]
        public float Exp(float x)
        {
            // Large x overflows the float range: Exp(100) is about 2.7e43, above the float
            // maximum, so it comes back as positive infinity.
            return Mathf.Exp(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_NaturalLogarithmOfX", "returns the natural logarithm of x", "x")]
        public float Log(float x)
        {
            // Log(0) gives negative infinity and a negative x gives NaN.
            return Mathf.Log(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_BaseBRaised", "returns the base b raised to the power p", "b",
             "p")]
        public float Pow(float b, float p)
        {
            // Same computation as the ^ operator's Power(float, float) further down: Pow(2, 3)
            // gives 8.
            return Mathf.Pow(b, p);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_AbsoluteValueOfX", "returns the absolute value of x", "x")]
        public float Abs(float x)
        {
            return Mathf.Abs(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_AbsFunctionToComponentOfV",
             "applies the absolute function to each component of v", "v")]
        public Vector3 Abs(Vector3 v)
        {
            // Works on each component separately, so (-1, 2, -3) becomes (1, 2, 3); the result is
            // a vector, not a length.
            return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
        }

        /// <summary>
        /// Math.Sign maps both 0 and -0 to 0, as the description states, whereas Mathf.Sign would
        /// return 1 for 0; Sign(-3.2) gives -1.
        /// </summary>
        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_Returns1", "returns 1 if x > 0, 0 if x = 0, -1 if x < 0", "x")]
        public float Sign(float x)
        {
            // Math.Sign returns an int that is widened to float here; it throws on NaN, so a NaN
            // input is handed back as it came.
            return float.IsNaN(x) ? x : Math.Sign(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsXRounded", "returns x rounded to the nearest integer", "x")]
        public float Round(float x)
        {
            // Mathf.Round sends halves to the even integer, so Round(2.5) is 2 and Round(3.5) is
            // 4.
            return Mathf.Round(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsXRoundedDown", "returns x rounded down", "x")]
        public float Floor(float x)
        {
            // Rounds toward negative infinity: Floor(-1.5) is -2, not -1.
            return Mathf.Floor(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsXRoundedUp", "returns x rounded up", "x")]
        public float Ceil(float x)
        {
            // Rounds toward positive infinity: Ceil(-1.5) is -1, and the result stays a float.
            return Mathf.Ceil(x);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MaximumOfAB", "returns the maximum of a and b", "a", "b")]
        public float Max(float a, float b)
        {
            return Mathf.Max(a, b);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MaximumOfABC", "returns the maximum of a, b and c", "a", "b",
             "c")]
        public float Max(float a, float b, float c)
        {
            // Folds pairwise: Max(2, 7, 5) takes Max(2, 7) = 7, then Max(7, 5) = 7.
            return Mathf.Max(Mathf.Max(a, b), c);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MaximumComponentsOfV", "returns the maximum of the components of v",
             "v")]
        public float Max(Vector3 v)
        {
            // Reuses the three-argument overload on x, y and z: (1, -4, 3) gives 3.
            return Max(v.x, v.y, v.z);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MinimumOfAB", "returns the minimum of a and b", "a", "b")]
        public float Min(float a, float b)
        {
            return Mathf.Min(a, b);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MinimumOfABC", "returns the minimum of a, b and c", "a", "b",
             "c")]
        public float Min(float a, float b, float c)
        {
            // Same pairwise fold as the three-argument Max: Min(2, 7, 5) takes Min(2, 7) = 2, then
            // Min(2, 5) = 2.
            return Mathf.Min(Mathf.Min(a, b), c);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MinimumComponentsOfV", "returns the minimum of the components of v",
             "v")]
        public float Min(Vector3 v)
        {
            // Reuses the three-argument overload on the components: (1, -4, 3) gives -4.
            return Min(v.x, v.y, v.z);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_SecondArgument",
             "if the first argument is not 0 returns the second argument, otherwise returns the third argument", "condition", "if true", "if false")]
        public AnyType If<AnyType>(float condition, AnyType ifTrue, AnyType ifFalse)
        {
            // Both branch values arrive already computed, and only the choice depends on
            // condition. Any nonzero value, NaN included, picks ifTrue because NaN != 0 is true.
            // The type parameter lets one method select floats, vectors or rotations, with the
            // result typed like the branches.
            return condition != 0 ? ifTrue : ifFalse;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsAVector",
             "returns a vector with x, y and z as components", "x", "y", "z")]
        public Vector3 Vector(float x, float y, float z)
        {
            return new Vector3(x, y, z);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsARotatingRotation",
             "returns a rotation that rotates from the first argument to the second", "from", "to")]
        public Quaternion FromToRot(Vector3 from, Vector3 to)
        {
            // The rotation turns the direction of from onto the direction of to; the lengths of
            // the vectors play no part.
            return Quaternion.FromToRotation(from, to);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsCorrespondingRotation",
             "returns the rotation that corresponds to the specified angles", "pitch", "yaw", "roll")]
        public Quaternion FromEuler(float pitch, float yaw, float roll)
        {
            // Pitch, yaw and roll become the x, y and z angles in degrees, applied in the order
            // the Vector3 overload's description gives.
            return Quaternion.Euler(pitch, yaw, roll);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_RotatesZDegrees",
             "returns the rotation that rotates z degrees around the z-axis, x degrees around the x-axis and y degrees around the y-axis", "angles")]
        public Quaternion FromEuler(Vector3 angles)
        {
            return Quaternion.Euler(angles);
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XYZAxesOf",
             "returns the angles around x, y and z axes of the rotation", "angles")]
        public Vector3 ToEuler(Quaternion rotation)
        {
            // eulerAngles reports each angle in the 0..360 range, so a rotation built with pitch
            // -10 comes back with x as 350.
            return rotation.eulerAngles;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XComponentReplaced",
             "returns the vector with the x component replaced by the new value", "vector", "new x")]
        public Vector3 setX(Vector3 vector, float newX)
        {
            // Vector3 is a struct, so vector is the caller's value copied; the caller's vector is
            // unchanged, and the altered copy is returned.
            vector.x = newX;
            return vector;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_YComponentReplaced",
             "returns the vector with the y component replaced by the new value", "vector", "new y")]
        public Vector3 setY(Vector3 vector, float newY)
        {
            // Same copy-and-return as setX, applied to y.
            vector.y = newY;
            return vector;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ZComponentReplaced",
             "returns the vector with the z component replaced by the new value", "vector", "new z")]
        public Vector3 setZ(Vector3 vector, float newZ)
        {
            // Same copy-and-return as setX, applied to z.
            vector.z = newZ;
            return vector;
        }

        [Constant]
        [LocalMethodScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsAngleBetween", "returns the angle between the vectors", "v",
             "w")]
        public float Angle(Vector3 v, Vector3 w)
        {
            // Unsigned angle in degrees from 0 to 180, so swapping v and w gives the same result.
            return Vector3.Angle(v, w);
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_Ternary", "?", ":", OperatorPrecedence.TernaryConditional, true,
             "If the first argument is not 0 returns the second argument, otherwise returns the third argument", "condition",
             "if true", "if false")]
        public AnyType Ternary<AnyType>(float a, AnyType b, AnyType c)
        {
            // Same selection as If, reached through the split ?: operator. It is marked
            // right-associative, which for a chain a ? b : c ? d : e means a ? b : (c ? d : e).
            return a != 0 ? b : c;
        }

        /// <summary>
        /// Several members share the + symbol and differ only in their parameter types, float or
        /// Vector3, and in their input count for the unary forms below.
        /// </summary>
        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XPlusY", "+", OperatorPrecedence.AdditionSubtraction, false,
             "x plus y", "x", "y")]
        public float Plus(float x, float y)
        {
            return x + y;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VPlusW", "+", OperatorPrecedence.AdditionSubtraction, false,
             "v plus w", "v", "w")]
        public Vector3 Plus(Vector3 v, Vector3 w)
        {
            return v + w;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XMinusY", "-", OperatorPrecedence.AdditionSubtraction, false,
             "x minus y", "x", "y")]
        public float Minus(float a, float b)
        {
            return a - b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VMinusW", "-", OperatorPrecedence.AdditionSubtraction, false,
             "v minus w", "v", "w")]
        public Vector3 Minus(Vector3 v, Vector3 w)
        {
            return v - w;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VCrossW", "x", OperatorPrecedence.MultiplyDivideRemainder,
             false, "the cross product of v and w", "v", "w")]
        public Vector3 CrossProduct(Vector3 v, Vector3 w)
        {
            // The operator symbol is the letter x, not *. Cross((1,0,0), (0,1,0)) is (0,0,1), and
            // swapping the operands negates the result.
            return Vector3.Cross(v, w);
        }

        /// <summary>
        /// The * symbol covers five overloads here: float times float, dot product of two vectors,
        /// a rotation applied to a vector, and scalar times vector in either order.
        /// </summary>
        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XCrossY", "*", OperatorPrecedence.MultiplyDivideRemainder, false,
             "the product of x and y", "x", "y")]
        public float Product(float a, float b)
        {
            return a*b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VDotW", "*", OperatorPrecedence.MultiplyDivideRemainder, false,
             "the dot product of v and w", "v", "w")]
        public float Product(Vector3 v, Vector3 w)
        {
            // A vector times a vector yields a float: (1,2,3) * (4,5,6) = 4 + 10 + 18 = 32.
            return Vector3.Dot(v, w);
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_RotationV", "*", OperatorPrecedence.MultiplyDivideRemainder,
             false, "the rotation r applied to the vector v", "r", "v")]
        public Vector3 Product(Quaternion r, Vector3 v)
        {
            // The quaternion stands on the left, as Unity's operator requires. Applying
            // FromEuler(0, 90, 0) to (0,0,1) gives about (1,0,0).
            return r*v;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XScalarV", "*", OperatorPrecedence.MultiplyDivideRemainder, false,
             "the scalar product of x and v", "x", "v")]
        public Vector3 Product(float x, Vector3 v)
        {
            // Both operand orders are listed so 2 * v and v * 2 both match; for v = (1,2,3) each
            // gives (2,4,6).
            return x*v;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VScalerX", "*", OperatorPrecedence.MultiplyDivideRemainder, false,
             "the scalar product of v and x", "v", "x")]
        public Vector3 Product(Vector3 v, float x)
        {
            return v*x;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XDividedY", "/", OperatorPrecedence.MultiplyDivideRemainder, false,
             "x divided by y", "x", "y")]
        public float Division(float a, float b)
        {
            // Float division does not throw: 1 / 0 gives infinity and 0 / 0 gives NaN.
            return a/b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VScalarDividedY", "/", OperatorPrecedence.MultiplyDivideRemainder,
             false, "scalar division of v by y", "v", "x")]
        public Vector3 Division(Vector3 a, float b)
        {
            // Divides each component: (2,4,6) / 2 is (1,2,3), and b = 0 gives infinite or NaN
            // components.
            return a/b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_RReverseRotationV", "/",
             OperatorPrecedence.MultiplyDivideRemainder, false, "applies the reverse rotation of r to v", "v", "r")]
        public Vector3 Division(Vector3 v, Quaternion r)
        {
            // Undoes a rotation. With r = FromEuler(0, 90, 0), (1,0,0) / r gives back about
            // (0,0,1), which reverses the Product(Quaternion, Vector3) example.
            return Quaternion.Inverse(r)*v;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XRemainderY", "%", OperatorPrecedence.MultiplyDivideRemainder,
             false, "the remainder of dividing x by y", "x", "y")]
        public float Remainder(float a, float b)
        {
            // C# float % keeps the sign of the dividend: -7 % 3 is -1, not 2, and a zero divisor
            // gives NaN.
            return a%b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XPowerY", "^", OperatorPrecedence.ExponentialAndUnary, true,
             "x raised to the power y", "x", "y")]
        public float Power(float a, float b)
        {
            // Marked right-associative, so 2 ^ 3 ^ 2 means 2 ^ 9 = 512, not 8 ^ 2 = 64.
            return Mathf.Pow(a, b);
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_VMagnitudeX", "^", OperatorPrecedence.ExponentialAndUnary, true,
             "the magnitude of v raised to the power x", "v", "x")]
        public float Power(Vector3 a, float b)
        {
            // Uses |v|^x = (|v|^2)^(x/2) to avoid a square root: v = (3,4,0) with x = 2 gives 25^1
            // = 25.
            return Mathf.Pow(a.sqrMagnitude, b/2);
        }

        //Minus operator
        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MinusX", "-", OperatorPrecedence.ExponentialAndUnary, true,
             "minus x", "x")]
        public float MinusUnary(float a)
        {
            // Shares the - symbol with the binary Minus but takes one input, at
            // ExponentialAndUnary precedence rather than AdditionSubtraction.
            return -a;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_MinusV", "-", OperatorPrecedence.ExponentialAndUnary, true,
             "minus v", "v")]
        public Vector3 MinusUnary(Vector3 a)
        {
            // Negates each component: (1,-2,3) becomes (-1,2,-3).
            return -a;
        }

        //Plus operator
        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsX", "+", OperatorPrecedence.ExponentialAndUnary, true,
             "returns x", "x")]
        public float PlusUnary(float a)
        {
            // Hands its input back unchanged, which gives a leading + a one-input form.
            return a;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ReturnsV", "+", OperatorPrecedence.ExponentialAndUnary, true,
             "returns v", "v")]
        public Vector3 PlusUnary(Vector3 a)
        {
            return a;
        }

        /// <summary>
        /// The name carries the leading dot, as in .x, while ObjectPropertyAttribute presets
        /// ObjectProperty precedence and left associativity for these accessors.
        /// </summary>
        [Constant]
        [ObjectProperty("###Breadboards_Components_SomeMathFunctions.Attribute_X", ".x", "returns the x-component of v", "v")]
        public float GetXOperator(Vector3 a)
        {
            return a.x;
        }

        [Constant]
        [ObjectProperty("###Breadboards_Components_SomeMathFunctions.Attribute_Y", ".y", "returns the y-component of v", "v")]
        public float GetYOperator(Vector3 a)
        {
            return a.y;
        }

        [Constant]
        [ObjectProperty("###Breadboards_Components_SomeMathFunctions.Attribute_Z", ".z", "returns the z-component of v", "v")]
        public float GetZOperator(Vector3 a)
        {
            return a.z;
        }

        [Constant]
        [ObjectProperty("###Breadboards_Components_SomeMathFunctions.Attribute_Magnitude", ".magnitude", "returns the magnitude of v", "v")]
        public float MagnitudeOperator(Vector3 a)
        {
            // (3,4,0) gives 5, which takes a square root, unlike .sqrMagnitude, which gives 25.
            return a.magnitude;
        }

        [Constant]
        [ObjectProperty("###Breadboards_Components_SomeMathFunctions.Attribute_SquareMagnitude", ".sqrMagnitude",
             "returns the square of the magnitude of v", "v")]
        public float SqrMagnitudeOperator(Vector3 a)
        {
            // No square root is taken, so comparing squared lengths with this is cheaper than
            // comparing magnitudes.
            return a.sqrMagnitude;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XEqualsY", "=", OperatorPrecedence.EqualUnequal, true,
             "returns 1 if x and y are equal, 0 otherwise", "x", "y")]
        public float Equal<T>(T a, T b)
        {
            // Relies on Equals, which compares exactly. For Vector3 this is component-wise
            // equality without the tolerance Unity's == applies, and for floats NaN = NaN gives 1
            // even though NaN == NaN is false in C#.
            return a.Equals(b) ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XNotEqualsY", "!=", OperatorPrecedence.EqualUnequal, true,
             "returns 0 if x and y are equal, 1 otherwise", "x", "y")]
        public float UnEqual<T>(T a, T b)
        {
            // The exact complement of Equal for any pair, NaN included, so the two always sum to
            // 1.
            return a.Equals(b) ? 0 : 1;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XGreaterThanY", ">", OperatorPrecedence.SmallerGreater, true,
             "returns 1 if x is greater than y, 0 otherwise", "x", "y")]
        public float Greater(float a, float b)
        {
            // Any ordered comparison involving NaN is false, so NaN > 1 gives 0 and so does 1 >
            // NaN.
            return a > b ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XGreaterThanOrEqualToY", ">=", OperatorPrecedence.SmallerGreater,
             true, "returns 1 if x is greater than or equal to y, 0 otherwise", "x", "y")]
        public float GreaterEqual(float a, float b)
        {
            // Equal inputs return 1 here, unlike Greater: 2 >= 2 gives 1.
            return a >= b ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XLessThanY", "<", OperatorPrecedence.SmallerGreater, true,
             "returns 1 if x is lesser than y, 0 otherwise", "x", "y")]
        public float Lesser(float a, float b)
        {
            // Mirror of Greater with the operands' roles swapped: 1 < 2 gives 1, 2 < 2 gives 0.
            return a < b ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XLessThanOrEqualToY", "<=", OperatorPrecedence.SmallerGreater, true,
             "returns 1 if x is lesser than or equal to y, 0 otherwise", "x", "y")]
        public float LesserEqual(float a, float b)
        {
            // Equal inputs return 1 here, unlike Lesser: 2 <= 2 gives 1.
            return a <= b ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XNot0", "!", OperatorPrecedence.ExponentialAndUnary, true,
             "returns 1 if x is 0, 0 otherwise", "x")]
        public float Not(float a)
        {
            // Only an exact zero maps to 1; NaN counts as nonzero, so !NaN gives 0.
            return a == 0 ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XAndY", "&", OperatorPrecedence.And, true,
             "returns 1 if x and y are both not 0, 0 otherwise", "x", "y")]
        public float And1(float a, float b)
        {
            // The result is 1 or 0 whatever the operand values: 3 & 5 gives 1, and 3 & 0 gives 0.
            return a != 0 && b != 0 ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XIs0", "and", OperatorPrecedence.And, true,
             "returns x if x is 0, otherwise y", "x", "y")]
        public float And2(float a, float b)
        {
            // Returns an operand itself rather than 1: 0 and 7 gives 0, 3 and 7 gives 7, and NaN
            // as x counts as nonzero and yields y.
            return a == 0 ? a : b;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_XOrY", "|", OperatorPrecedence.Or, true,
             "returns 1 if x or y is not 0, 0 otherwise", "x", "y")]
        public float Or1(float a, float b)
        {
            // The result is 1 or 0: 3 | 0 gives 1, and only two zeros give 0.
            return a != 0 || b != 0 ? 1 : 0;
        }

        [Constant]
        [LocalOperatorScraped("###Breadboards_Components_SomeMathFunctions.Attribute_YIfXIs0", "or", OperatorPrecedence.Or, true,
             "returns y if x is 0, otherwise x", "x", "y")]
        public float Or2(float a, float b)
        {
            // Returns the first nonzero operand: 0 or 7 gives 7, 3 or 7 gives 3, and two zeros
            // give y, which is 0.
            return a == 0 ? b : a;
        }

        /// <summary>
        /// Properties take no inputs, so their attribute carries a description and nothing else;
        /// the value is the float approximation 3.1415927.
        /// </summary>
        [Constant]
        [LocalPropertyScraped("###Breadboards_Components_SomeMathFunctions.Attribute_ConstantPi", "the constant pi")]
        public float Pi => Mathf.PI;

        /// <summary>
        /// Right, up and forward are the +x, +y and +z unit vectors, so with the cross operator
        /// Right x Up gives Forward.
        /// </summary>
        [Constant]
        [LocalPropertyScraped("###Breadboards_Components_SomeMathFunctions.Attribute_Vector100", "the vector (1, 0, 0)")]
        public Vector3 Right => Vector3.right;

        [Constant]
        [LocalPropertyScraped("###Breadboards_Components_SomeMathFunctions.Attribute_Vector010", "the vector (0, 1, 0)")]
        public Vector3 Up => Vector3.up;

        /// <summary>
        /// Cross(Up, Forward) gives Right, completing the cycle begun with Right x Up.
        /// </summary>
        [Constant]
        [LocalPropertyScraped("###Breadboards_Components_SomeMathFunctions.Attribute_Vector001", "the vector (0, 0, 1)")]
        public Vector3 Forward => Vector3.forward;
    }
}
