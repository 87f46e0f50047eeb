/*
 * Keeps highlight flags on parts. Once per second, each registered checker reports states into a
 * shared StatusUpdate. Then every reported part has its Issue and Warning bits moved between
 * per-flag lists and written back. Separately, NodeSelected and PartSelected set Connected and
 * MouseOver highlights, and Run5PerSecond clears them when no selection call has refreshed them
 * within 0.2 seconds. After CleanUp the dictionary has no keys, so later lookups by flag would
 * throw.
 */
using System.Collections.Generic;
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.StatusChecking
{
    public class StatusHandler : IStatusHandler
    {

	    /// <summary>
	    /// Maps each ShaderFlag to the parts currently holding it. The constructor adds keys 0 to
	    /// 4, each with a list presized to 128.
	    /// </summary>
	    private readonly Dictionary<ShaderFlag, List<IFlagState>> _statusDictionary = new Dictionary<ShaderFlag, List<IFlagState>>();
	    private readonly List<ICheckState> _toCheck = new List<ICheckState>();

	    private object _selectedNode = null;
	    /// <summary>
	    /// Starting at -10 means the first Run5PerSecond call clears the selection. That clear
	    /// returns early, because node is null and the count is -1.
	    /// </summary>
	    private double _timeOfNodeSelect = -10;
	    /// <summary>
	    /// The value -1 matches countAsserted when no components are passed, so repeated empty
	    /// selections are treated as unchanged.
	    /// </summary>
	    private int _sizeOfNodeWhenSelected = -1; //used to limit flashy down the bottom


	    private IFlagState _selectedPart = null;
	    private double _timeOfPartSelect = -10;


	    public StatusHandler()
	    {
		    for (int i = 0; i < 5; i ++)
		    {
				_statusDictionary.Add((ShaderFlag)i, new List<IFlagState>(128));
			}

	    }

	    //Setup and Destroy
	    public void CleanUp()
	    {
		    _toCheck.Clear();
			foreach (KeyValuePair<ShaderFlag, List<IFlagState>> pair in _statusDictionary)
			{
				pair.Value.Clear();
			}

			_statusDictionary.Clear();

	    }


	    /// <summary>
	    /// Duplicate registrations are ignored. Contains is a linear scan.
	    /// </summary>
	    public void RegisterCheckableBlock(ICheckState toAdd)
	    {
		    if (!_toCheck.Contains(toAdd))
		    {
				_toCheck.Add(toAdd);
			}
		}

	    public void UnregisterCheckableBlock(ICheckState toRemove)
	    {
		    _toCheck.Remove(toRemove);
	    }

		//The Update functions

		//Every second, or so
	    public void RunOncePerSecond(bool isBuildingOn)
	    {
			if (P.Active) AbstractModule<StatusHandlerProfile>.Instance.StatusHandling.Start();
			StatusUpdate update = new StatusUpdate(_toCheck.Count){IsBuildMode = isBuildingOn};


			for (int i = 0; i < _toCheck.Count; i++)
			{

				// Calling PrepNextCheck after each checker flushes that checker's pending part. If
				// several checkers report the same part, FlushChange merges their reports in
				// Parts.
				_toCheck[i].CheckStatus(update);

				update.PrepNextCheck();
			}

			foreach (KeyValuePair<IFlagState, ShaderFlagCollection> pair in update.Parts)
			{
				// Compares the part's present flag with the combined new flag. Only the Issue and
				// Warning bits are synced, as SwapInto shows.
				SwapInto(pair.Key, pair.Key.GetFlag(), pair.Value, update.IsBuildMode);

			}


			if (P.Active) AbstractModule<StatusHandlerProfile>.Instance.StatusHandling.Finish(-1f);
		}

		//5 per second
	    public void Run5PerSecond(double time, bool isBuildingOn = false)
	    {
			if (P.Active) AbstractModule<StatusHandlerProfile>.Instance.StatusHandling.Start();

		    // 0.2 s timeout. For example, with the last NodeSelected call at 3.0, a call at 3.25
		    // clears the node highlight by passing nulls.
		    if (time > _timeOfNodeSelect + 0.2)
		    {
			    NodeSelected(time, null, null, null, 0, isBuildingOn);
		    }

		    if (time > _timeOfPartSelect + 0.2)
		    {
			    PartSelected(time, null, isBuildingOn);
		    }

		    if (P.Active) AbstractModule<StatusHandlerProfile>.Instance.StatusHandling.Finish(-1f);
		}

		//General support Function

		private void Swizzle(ref ShaderFlagCollection oldF, ShaderFlagCollection newF, ShaderFlagCollection collectionType, ShaderFlag type, IFlagState part)
	    {
		    // Touches the list for type only when this bit changes. That keeps a part from being
		    // added twice, and oldF is updated through ref to match.
		    bool nowHas = ShaderFlagCollectionHelp.CheckFlag(newF, collectionType);
		    bool hadBefore = ShaderFlagCollectionHelp.CheckFlag(oldF, collectionType);

		    if (hadBefore && !nowHas)
		    {
				_statusDictionary[type].Remove(part);
			    oldF &= ~collectionType;
			}
			else if (nowHas && !hadBefore)
		    {
				_statusDictionary[type].Add(part);
				oldF |= collectionType;
			}
	    }


	    /// <summary>
	    /// Other bits already on the part, such as Connected or MouseOver, survive. For example, a
	    /// current flag of Connected|Warning and a new flag of Issue moves the part from the
	    /// Warning list to the Issue list and sets Connected|Issue.
	    /// </summary>
	    private void SwapInto(IFlagState part, ShaderFlagCollection currentFlag, ShaderFlagCollection newFlag, bool isBuildMode)
	    {
		    Swizzle(ref currentFlag, newFlag, ShaderFlagCollection.Issue, ShaderFlag.Issue, part);
		    Swizzle(ref currentFlag, newFlag, ShaderFlagCollection.Warning, ShaderFlag.Warning, part);
		    part.SetFlag(currentFlag, isBuildMode);
	    }

		/// <summary>
		/// Shows highlighter level information, i.e. - how many connected devices
		/// </summary>
		public void NodeSelected(double time, object node, IFlagState optionalGoverner, IEnumerable<IFlagState> components, int count, bool isBuildingOn = false)
	    {
		    // The time is refreshed before the early return, so repeating the same selection keeps
		    // it alive against the Run5PerSecond timeout.
		    _timeOfNodeSelect = time;

		    // The count only counts when a component list is given; otherwise it stays -1.
		    int countAsserted = -1;

		    if (components != null)
		    {
			    countAsserted = count;
		    }

			// Same node and same asserted count means nothing to rebuild.
			if (_selectedNode == node && countAsserted == _sizeOfNodeWhenSelected)
		    {
			    return;
		    }


		    //Remove cracklngs
		    List<IFlagState> current = _statusDictionary[ShaderFlag.Connected];

		    // Every Connected highlight is removed before the set is rebuilt from the new
		    // selection.
		    foreach (IFlagState i in current)
		    {
				i.RemoveFlag(ShaderFlagCollection.Connected, isBuildingOn);
			}
		    current.Clear();


		    // A null node only deselects. When node is non-null, components must be non-null,
		    // because it is enumerated below.
		    if (node != null)
		    {


			    IFlagState nodeflag = node as IFlagState;
			    if (nodeflag != null)
			    {
					nodeflag.AddFlag(ShaderFlagCollection.Connected, isBuildingOn);
				    current.Add(nodeflag);
				}

			    //Add Crackings
			    if (optionalGoverner != null)
			    {
					optionalGoverner.AddFlag(ShaderFlagCollection.Connected, isBuildingOn);
					current.Add(optionalGoverner);
				}


			    foreach (IFlagState i in components)
			    {

				    if (i != null)
				    {
					    i.AddFlag(ShaderFlagCollection.Connected, isBuildingOn);
						current.Add(i);
				    }
			        else
			        {
			            // Enumeration stops at the first null component, and later entries are
			            // ignored.
			            break;
			        }
			    }

			}

		    _selectedNode = node;
		    _sizeOfNodeWhenSelected = countAsserted;

	    }

	    public void PartSelected(double time, IFlagState part, bool isBuildingOn = false, bool mustHighlightBlock = true)
	    {
		    _timeOfPartSelect = time;

			// Reselecting the same part only refreshes the time.
			if (_selectedPart == part)
			{
				return;
			}

			if (_selectedPart != null)
		    {
				_selectedPart.RemoveFlag(ShaderFlagCollection.MouseOver, isBuildingOn);
			}

		    // With mustHighlightBlock false, the old highlight is removed and the new part is
		    // still stored as selected, but it gets no MouseOver bit.
		    if (mustHighlightBlock && part != null)
		    {
				part.AddFlag(ShaderFlagCollection.MouseOver, isBuildingOn);
			}

		    _selectedPart = part;

	    }
    }





}
