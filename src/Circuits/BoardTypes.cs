/*
 * Keeps two static lists of component type descriptors, both empty at start, together with the
 * descriptor class. Each ComponentType checks at construction that its Type derives from
 * Component. It caches that type's LocalBoardComponentScraped attribute when present and uses it
 * for the display name and creation tooltip, falling back to the type's own name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SeltaVel.Core;
using SeltaVel.Core.Logger;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Circuits
{
    public static class BoardTypes
    {
        public static List<ComponentType> FtdBreadboard { get; private set; } = new List<ComponentType>();

        public static List<ComponentType> FtdAiBreadboard { get; private set; } = new List<ComponentType>();

        public static ILocFile _locFile;

        static BoardTypes()
        {
            _locFile = Loc.GetFile("Breadboards_BoardTypes");
        }

        public class ComponentType
        {
            /// <summary>
            /// Set only in the constructor; when false, Type and BoardAttribute stay null, so users
            /// such as Board.MakeSystem filter on it.
            /// </summary>
            public bool Valid { get; } = false;

            public Type Type;

            public LocalBoardComponentScraped BoardAttribute;

            public ComponentType(Type type)
            {
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Type = type;
                    // Null when the type carries no such attribute; GetName and GetToolTip fall
                    // back in that case.
                    BoardAttribute = Type.GetCustomAttribute<LocalBoardComponentScraped>();
                    Valid = true;
                }
                else
                {
                    AdvLogger.LogWarning($"{type} not assignable to Component",
                        LogOptions.Embedded | LogOptions.OnlyAtDebug);
                }
            }

            public string GetName()
            {
                if (BoardAttribute != null)
                {
                    return BoardAttribute.Name;
                }

                // The simple type name, without namespace.
                return Type.Name;
            }

            public IToolTip GetToolTip()
            {
                if (BoardAttribute != null)
                {
                    // Localised format looked up in this class's loc file, with the given English
                    // text as fallback; {0} is the name and {1} the description.
                    return new ToolTip(_locFile.Format("Tip_NewComponentWithDesc",
                        "Create a new {0} component\n\n{1}.", GetName(), BoardAttribute.Description), 200f);
                }
                else
                {
                    return new ToolTip(_locFile.Format("Tip_NewComponent", "Create a new {0} component.", GetName()), 200f);
                }
            }
        }
    }
}
