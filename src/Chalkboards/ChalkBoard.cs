using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// The chalkboard - the primary functionality of the chalkboards mod. Hosts a series
    /// of equatable/equationable properties which are evaluate at a static time, able
    /// to call the properties and methods of other equatable values, either locally to
    /// the board, or other available objects added to the context.
    /// </summary>
    public class ChalkBoard
    {

        public List<VarEquation> EquatableProperties { get; }

        /// <summary>
        /// The localisations.
        /// </summary>
        public static ILocFile _locFile = Loc.GetFile("Chalkboards_Chalkboard");
        
        /// <summary>
        /// Equation A (not an official attribute of the class).
        /// </summary>
        [LocalVariableScrapedAttribute(0, "###Chalkboards_Chalkboard.Attribute_A", "A",
            "A temporary variable you can reference elsewhere. Calculated before all other variables.")]
        public VarEquation A { get; set; } = new VarEquation("");


        /// <summary>
        /// Equation B (not an official attribute of the class).
        /// </summary>
        [LocalVariableScrapedAttribute(1, "###Chalkboards_Chalkboard.Attribute_B", "B",
            "A temporary variable you can reference elsewhere. Calculated before the other variables (but after A)")]
        public VarEquation B { get; set; } = new VarEquation("");

        /// <summary>
        /// The context of this equation board defining the available methods and properties
        /// of the board.
        /// </summary>
        public AdvReflectionContext Context = new AdvReflectionContext();

        /// <summary>
        /// Creates the chalkboard. Sets context for variables and available
        /// methods/properties via adding context, and then collects the chalkboard's
        /// equation properties in order, configuring each with the context.
        /// </summary>
        public ChalkBoard()
        {
            // The context must be filled before the equations are configured, because configuring
            // parses each equation against the methods and properties known at that moment.
            AddToContext();
            EquatableProperties = new List<VarEquation>();
            // GetProperties has no guaranteed order, so A and B are placed first explicitly to
            // follow their attribute indices.
            var properties = GetType().GetProperties()
                .OrderBy(p => p.Name == nameof(A) ? 0 : p.Name == nameof(B) ? 1 : 2);
            foreach (var property in properties)
            {
                if (typeof(VarEquation).IsAssignableFrom(property.PropertyType))
                {
                    VarEquation varString = (VarEquation)property.GetValue(this);
                    // Configuring triggers a parse, so each equation's parse errors are set here
                    // at construction.
                    varString.ConfigureContext(property.Name, Context);
                    EquatableProperties.Add(varString);
                }
            }
        }

        /// <summary>
        /// Adds methods and properties to the context of the chalkboard that are accessible
        /// to this chalkboard, and to other chalkboards (for instance if embedded chalkboards
        /// add to the context of this chalkboard, or any other classes which do so,
        /// including entities via the event network).
        /// </summary>
        public virtual void AddToContext()
        {
            // Add the chalkboard, i.e. it may be accessed for methods and properties
            Context.AddContext(this);
            
            // The CommonMaths class - a list of mathematical accessible properties and methods
            Context.AddContext(new CommonMaths());
        }

        /// <summary>
        /// Evaluates all the equations in the chalkboard's property list.
        /// </summary>
        public virtual void Evaluate()
        {
            // Equations evaluate in list order; an equation that reads a later one sees that one's
            // previous result, or 0 if it was never evaluated.
            foreach (var equation in EquatableProperties)
                equation.Evaluate(Context);
        }
    }
}
