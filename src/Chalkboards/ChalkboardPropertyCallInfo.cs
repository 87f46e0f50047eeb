using System.Reflection;
using SeltaVel.Core.Help;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Property call info - used to call the info for a given reflective property.
    /// </summary>
    public class ChalkboardPropertyCallInfo : CallInfo<PropertyInfo>, IChalkboardPropertyCallInfo
    {
        /// <summary>
        /// The attribute for this property. Stores a description of the attribute
        /// as well as an integer to determine how many decimal places to display
        /// it to.
        /// </summary>
        private readonly LocalChalkboardPropertyScrapedAttribute _attribute;
        
        public ChalkboardPropertyCallInfo(object obj, PropertyInfo info, LocalChalkboardPropertyScrapedAttribute attribute) : base(obj, info)
        {
            _attribute = attribute;
        }

        /// <summary>
        /// Gets the property contained within this call info, and converte it
        /// to a double, which is returned.
        /// </summary>
        /// <returns>The property converted to a double.</returns>
        public double GetProperty()
        {
            // The value is read live on each call, so it can differ between two equations in one
            // pass.
            var value = Info.GetValue(Obj);
            // Int, float and double values all convert to double.
            var converted = System.Convert.ToDouble(value);
            return converted;
        }

        /// <summary>
        /// Describes the property as a string of its name, value and description
        /// (if it has one).
        /// </summary>
        /// <returns>The property description as a string.</returns>
        public string DescribeProperty()
        {
            // Without an attribute the raw value is shown unrounded.
            return _attribute != null ? $"<b>{Info.Name}</b> = <color=cyan>{GetProperty().R(_attribute.DecimalPlaces)}</color> ({_attribute.Description})" : $"<b>{Info.Name}</b> = <color=cyan>{GetProperty()}</color>";
        }

        /// <summary>
        /// Reflected properties are never custom, so EnumerateProperties lists them.
        /// </summary>
        public bool IsCustom => false;
    }
}
