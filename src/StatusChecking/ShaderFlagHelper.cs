/*
 * Turns a ShaderFlagCollection into one integer level, and the first matching check wins.
 * UnsafeConnection gives 5, MouseOver 4, Connected 2, Warning 3 and Issue 1; anything else gives
 * 0. For Warning and Issue, the UI profile module's WarningHighlights option decides whether the
 * level shows always, never, or only while building.
 */
using System;
using SeltaVel.Common.StatusChecking;
using SeltaVel.PlayerProfiles;

namespace SeltaVel.Common.StatusChecking
{
    public static class ShaderFlagHelper
    {
	    /// <summary>
	    /// Fetched once in the static constructor, so ProfileManager must be able to supply the MUi
	    /// module when this class is first used.
	    /// </summary>
	    private static MUi _options;

	    static ShaderFlagHelper()
	    {
		    _options = ProfileManager.Instance.GetModule<MUi>();
	    }


		public static bool CheckFlag(ShaderFlagCollection Us, ShaderFlagCollection flags)
		{
			return (Us & flags) != 0;
		}


	    public static int Convert(ShaderFlagCollection flag, bool isBuilding)
	    {
		    // Order matters. For example, MouseOver|Warning returns 4 because MouseOver is tested
		    // first. Warning alone, with the option set to Building and isBuilding false, returns
		    // 0.
		    if (CheckFlag(flag, ShaderFlagCollection.UnsafeConnection))
		    {
			    return 5;
		    }
		    if (CheckFlag(flag, ShaderFlagCollection.MouseOver))
		    {
			    return 4;
		    }

		    if (CheckFlag(flag, ShaderFlagCollection.Connected))
		    {
			    return 2;
		    }


		    if (CheckFlag(flag, ShaderFlagCollection.Warning))
		    {
                //Never | Building | Always
			    if (_options.WarningHighlights == HighlightOption.Never)
			    {
				    return 0;
			    }
			    else if (_options.WarningHighlights == HighlightOption.Building)
			    {
                    return isBuilding ? 3 : 0;
			    }
			    return 3;
			}

		    if (CheckFlag(flag, ShaderFlagCollection.Issue))
		    {
			    if (_options.WarningHighlights == HighlightOption.Never)
			    {
				    return 0;
			    }

			    else if (_options.WarningHighlights == HighlightOption.Building)
			    {
				    return isBuilding ? 1 : 0;
			    }

				return 1;
		    }

		
			return 0;
	    }

    }
}
