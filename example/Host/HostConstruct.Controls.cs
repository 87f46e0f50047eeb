using SeltaVel.Common.Blockclasses.Bases;

namespace Example.Host
{
	/// <summary>
	/// The construct is alive until it is deleted, so screens opened on it stay open till then.
	/// </summary>
	public partial class HostConstruct : IConstruct, IAlive
	{
		private bool _deleted;

		bool IAlive.IsAlive => !_deleted;

		string IAlive.Name => "construct";

		bool IAlive.IsDeleted
		{
			get => _deleted;
			set => _deleted = value;
		}

		bool IAlive.IsNotDeleted => !_deleted;
	}
}
