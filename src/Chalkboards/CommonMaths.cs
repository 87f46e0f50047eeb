using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Timing;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// A simple class containing scraped properties and methods to allow for rudimentary
    /// mathematics. 
    /// </summary>
    public class CommonMaths
    {
        
        /// <summary>
        /// The localisations.
        /// </summary>
        public static ILocFile _locFile = Loc.GetFile("Chalkboards_CommonMaths");
        
        /// <summary>
        /// Scraped method calculating the area of a rectangle.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_AreaOf",
            "Calculates the area of a rectangle", "width [m]", "height [m]")]
        public double RectangleArea(double a, double b)
        {
            // Exposed as RectangleArea; the board name is the method name, not the localisation
            // key.
            return a * b;
        }
        
        /// <summary>
        /// Scraped method calculating the maximum of two values.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_MaximumOfTwoValues",
            "Returns the maximum of two values", "a", "b")]
        public double Max(double aa, double bb)
        {
            // If either input is NaN the comparison is false, so Max returns the second argument.
            return aa > bb ? aa : bb;
        }
        
        /// <summary>
        /// Scraped method calculating the minimum of two values.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_MinimumOfTwoValues",
            "Returns the minimum of two values", "a", "b")]
        public double Min(double aa, double bb)
        {
            // If either input is NaN the comparison is false, so Min returns the second argument.
            return aa < bb ? aa : bb;
        }

        /// <summary>
        /// Scraped method storing a basic logic operator.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ReturnsArgumentThree",
            "If argument one is not 0 returns the argument two, otherwise returns argument three",
            "one (conditional)", "two (if true)", "three (if false)")]
        public double If(double swi, double ifTrue, double ifFalse)
        {
            // Any non-zero value counts as true, including negatives and NaN; for example If(-2,
            // 5, 7) gives 5.
            return swi != 0 ? ifTrue : ifFalse;
        }

        /// <summary>
        /// Scraped property containing the game time in seconds.
        /// </summary>
        [LocalChalkboardPropertyScrapedAttribute("###Chalkboards_CommonMaths.Attribute_GameTimeInSeconds", "The game time in seconds")]
        public double t => GameTimer.Instance.GameTime;
        
        /// <summary>
        /// Scraped method taking the sine of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_SinOfInputInDegrees",
            "Returns the sin of input in degrees", "The angle in degrees")]
        public double Sin(double angle)
        {
            // Degrees are converted to radians first; for example Sin(90) is 90 times pi/180,
            // about 1.5708 radians, giving 1.
            return Math.Sin(angle * degToRad);
        }
        
        /// <summary>
        /// Scraped method taking the cosine of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_CosineOfInputInDegrees",
            "Returns the cosine of input in degrees", "The angle in degrees")]
        public double Cos(double angle)
        {
            return Math.Cos(angle * degToRad);
        }
        
        /// <summary>
        /// Scraped method taking the tangent of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_TangentOfInputInDegrees",
            "Returns the tangent of input in degrees", "The angle in degrees")]
        public double Tan(double angle)
        {
            // Near 90 degrees the conversion is not exact, so Tan(90) gives a very large finite
            // number rather than infinity.
            return Math.Tan(angle * degToRad);
        }


        /// <summary>
        /// Scraped method taking the arcsine of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ArcsineInDegreesOf",
            "Returns the arcsine in degrees of the input", "The input")]
        public double Asin(double input)
        {
            // Math.Asin returns NaN for inputs outside -1 to 1; the result is then NaN.
            return Math.Asin(input) * radToDeg;
        }
        
        /// <summary>
        /// Scraped method taking the arccosine of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ArccosineInDegreesOf",
            "Returns the arccosine in degrees of the input", "The input")]
        public double Acos(double input)
        {
            // Math.Acos returns NaN for inputs outside -1 to 1; for example Acos(0) gives 90.
            return Math.Acos(input) * radToDeg;
        }

        /// <summary>
        /// Scraped method taking the arctangent of an angle in degrees.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ArctangentInDegreesOf",
            "Returns the arctangent in degrees of the input", "The input")]
        public double Atan(double input)
        {
            // Results lie between -90 and 90 degrees.
            return Math.Atan(input) * radToDeg;
        }

        /// <summary>
        /// Scraped method taking the two input arctangent.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_Returns",
            "Returns the two argument arctangent in degrees of y / x", "The y input", "The x input")]
        public double Atan2(double y, double x)
        {
            // y, x
            return Math.Atan2(y, x) * radToDeg;
        }
        
        /// <summary>
        /// Scraped method taking the square root of an input.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_SquareRootOfInput",
            "Returns the square root of input", "The input")]
        public double Sqrt(double input)
        {
            // Negative inputs give NaN, which propagates through any equation using it.
            return Math.Sqrt(input);
        }

        /// <summary>
        /// Scraped method which returns e^x.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ReturnsERaised",
            "Returns e raised to the specified power", "The power")]
        public double Exp(double exponent)
        {
            return Math.Exp(exponent);
        }

        /// <summary>
        /// Scraped method returning the natural logarithm of an input argument.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_NaturalLogarithmnOf",
            "Returns the natural logarithmn of the input", "The input")]
        public double Log(double exponent)
        {
            // Zero gives negative infinity and negative inputs give NaN.
            return Math.Log(exponent);
        }

        /// <summary>
        /// Scraped method calculating basic base + power.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_BaseRaised",
            "Returns the specified base raised to the specified power", "The base", "The power")]
        public double Pow(double baseNumber, double power)
        {
            return Math.Pow(baseNumber, power);
        }
        
        /// <summary>
        /// Scraped method calculating an absolute value.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_AbsoluteValueOf",
            "Returns the absolute value of the input", "The input")]
        public double Abs(double input)
        {
            return Math.Abs(input);
        }

        /// <summary>
        /// Scraped method rounding an input value. 
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_InputRounded",
            "Returns the input rounded to the nearest integer", "The input")]
        public double Round(double input)
        {
            // Math.Round uses banker's rounding by default, so Round(2.5) is 2 and Round(3.5) is
            // 4.
            return Math.Round(input);
        }
        
        /// <summary>
        /// Scraped method rounding down an input value. 
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_InputRoundedDown",
            "Returns the input rounded down", "The input")]
        public double Floor(double input)
        {
            return Math.Floor(input);
        }

        /// <summary>
        /// Scraped method rounding up an input value.
        /// </summary>
        [LocalChalkboardMethodScrapedAttribute("###Chalkboards_CommonMaths.Attribute_InputRoundedUp",
            "Returns the input rounded up", "The input")]
        public double Ceil(double input)
        {
            // Rounds toward positive infinity, so Ceil(-1.5) is -1.
            return Math.Ceiling(input);
        }

        /// <summary>
        /// Scraped constant for pi.
        /// </summary>
        [LocalChalkboardPropertyScrapedAttribute("###Chalkboards_CommonMaths.Attribute_ConstantPi", "The constant pi")]
        public double pi => 3.14159265358979323846264338327950288419716939937510582097494459230781640628620899862803482534211706798;

        
        // Maths constants for more proper radian equations.
        
        private const double radToDeg = 180 / Math.PI;
        
        /// <summary>
        /// Degrees to radians: 180 degrees times pi/180 gives pi.
        /// </summary>
        private const double degToRad = Math.PI / 180;

    }
}
