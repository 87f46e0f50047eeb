/*
 * Gathers one status pass's reports. Checkers call FlagOkay, FlagWarning or FlagError for a part.
 * Back-to-back calls for the same part OR their bits together and join their descriptions, until a
 * different part or PrepNextCheck flushes them into Parts. FlagError sets the Warning bit, and
 * FlagWarning sets the Issue bit.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.StatusChecking
{
	

    public class StatusUpdate : IStatusUpdate
    {
		public bool IsBuildMode { get; set; }
		public Dictionary<IFlagState, ShaderFlagCollection> Parts { get; }
		
		private IFlagState _focusedPart;
	    private ShaderFlagCollection _focusedFlag;
	    private string _focusedDescription = "";


		public StatusUpdate(int count)
		{
			Parts = new Dictionary<IFlagState, ShaderFlagCollection>(count);
		}

	    public void PrepNextCheck()
	    {
		    FlushChange();
	    }

        public void FlagError(IFlagState part, string description)
        {
            UpdateIt(part, ShaderFlagCollection.Warning, description);
        }

        public void FlagOkay(IFlagState part)
        {
            UpdateIt(part, ShaderFlagCollection.None, "");
        }

        public void FlagWarning(IFlagState part, string description)
        {

            UpdateIt(part, ShaderFlagCollection.Issue, description);
        }

		

        private void UpdateIt(IFlagState part, ShaderFlagCollection flag, string description)
        {
            // Switching to another part flushes the previous one first. For example,
            // FlagWarning(p, "a") then FlagError(p, "b") gives Issue|Warning with the description
            // "a\nb".
            if (part != _focusedPart)
            {
                FlushChange();

                _focusedPart = part;
            }

            _focusedFlag = _focusedFlag | flag;
            _focusedDescription = JString(_focusedDescription, description);


		}

	    /// <summary>
	    /// Joins with a newline. An empty a yields b, and an empty b leaves a unchanged.
	    /// </summary>
	    private static string JString(string a, string b)
	    {
		    if (string.IsNullOrEmpty(a))
		    {
			    a = b;
		    }
		    else if (!string.IsNullOrEmpty(b))
		    {
			    a += "\n" + b;
		    }
		    return a;
	    }


		private void FlushChange()
		{
			if (_focusedPart != null)
			{
				// A part already in Parts, from an earlier checker, gets its bits ORed in and its
				// description appended to the existing one. A new part has its description
				// replaced.
				if (Parts.TryGetValue(_focusedPart, out ShaderFlagCollection existing))
				{
					Parts[_focusedPart] = Parts[_focusedPart] | _focusedFlag;
					_focusedPart.FlagDescription = JString(_focusedPart.FlagDescription, _focusedDescription);
				}
				else
				{
					Parts.Add(_focusedPart, _focusedFlag);
					_focusedPart.FlagDescription = _focusedDescription;
				}
				
				
				// Resets the focus so the next report starts with empty bits and an empty
				// description.
				_focusedPart = null;
				_focusedFlag = ShaderFlagCollection.None;
				_focusedDescription = "";
			}

		}





	}
}
