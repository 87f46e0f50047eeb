/*
 * Shared concurrent pools of reusable force objects, one for each of the three concrete force
 * types. They are sized 2000, 2000 and 10000, and each has a factory that creates new instances.
 * The fields are public and not readonly, so Reset can swap in new pools.
 */
namespace SeltaVel.Common.Forces
{
  using Core.ObjectPooling.Concurrency.Simple;

  public static class ForcePools
  {
    public static SimpleConcurrentPool<ComForce> ComForcePool = new SimpleConcurrentPool<ComForce>(2000, (System.Func<ComForce>) (() => new ComForce()));
    public static SimpleConcurrentPool<ForceAtMainHullLocalPoint> MainHullLocal = new SimpleConcurrentPool<ForceAtMainHullLocalPoint>(2000, (System.Func<ForceAtMainHullLocalPoint>) (() => new ForceAtMainHullLocalPoint()));
    public static SimpleConcurrentPool<ForceAtGlobalPoint> Global = new SimpleConcurrentPool<ForceAtGlobalPoint>(10000, (System.Func<ForceAtGlobalPoint>) (() => new ForceAtGlobalPoint()));

    /// <summary>
    /// Each pool is disposed and then replaced by a new pool with the same size and factory.
    /// </summary>
    public static void Reset()
    {
      ForcePools.ComForcePool.Dispose();
      ForcePools.ComForcePool = new SimpleConcurrentPool<ComForce>(2000, (System.Func<ComForce>) (() => new ComForce()));
      ForcePools.MainHullLocal.Dispose();
      ForcePools.MainHullLocal = new SimpleConcurrentPool<ForceAtMainHullLocalPoint>(2000, (System.Func<ForceAtMainHullLocalPoint>) (() => new ForceAtMainHullLocalPoint()));
      ForcePools.Global.Dispose();
      ForcePools.Global = new SimpleConcurrentPool<ForceAtGlobalPoint>(10000, (System.Func<ForceAtGlobalPoint>) (() => new ForceAtGlobalPoint()));
    }
  }
}
