/*
 * Records block positions that become clear or filled, along with the obscuration kind involved.
 * SpaceCleared queues a Change on Removals and SpaceFilled queues one on Additions. Each queue is
 * a ConcurrentQueue, so these calls need no lock of their own. CleanUp does nothing for any phase.
 */
namespace SeltaVel.Common.ExternalAccess
{
  using System.Collections.Concurrent;
  using SeltaVel.Common.Modules;
  using Core.Logger;
  using Core.Types;

  /// <summary>
  /// Pairs a local position with the obscuration kind that was removed or added. Both fields are
  /// private, so only the constructor can set them.
  /// </summary>
  public struct Change
  {
    private Vector3i LocalPosition;
    private ObscurationType ChangeType;

    public Change(Vector3i localPosition, ObscurationType blockersRemoved)
    {
      // Assigning a fresh default struct to this zeroes every field before the two assignments
      // below.
      this = new Change();
      this.LocalPosition = localPosition;
      this.ChangeType = blockersRemoved;
    }
  }

  public class MainConstructExternalAccess<TConstruct, TBlock, TPart> 
    : AbstractAllConstructModule<TConstruct, TBlock, TPart>
  {
    private readonly ConcurrentQueue<Change> Removals = new ConcurrentQueue<Change>();
    private readonly ConcurrentQueue<Change> Additions = new ConcurrentQueue<Change>();

    protected MainConstructExternalAccess(TConstruct construct)
      : base(construct)
    {
    }

    protected override void CleanUp(CleanUpPhase phase)
    {
    }

    public void SpaceCleared(Vector3i localPosition, ObscurationType blockersRemoved)
    {
      this.Removals.Enqueue(new Change(localPosition, blockersRemoved));
    }

    public void SpaceFilled(Vector3i localPosition, ObscurationType blockersAdded)
    {
      this.Additions.Enqueue(new Change(localPosition, blockersAdded));
    }
  }
}
