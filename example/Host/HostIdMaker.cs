using SeltaVel.Constructs.Modules.Main.Id;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IUniqueIdentifierMaker), typeof(IUniqueIdentifierMakerRestricted))]
	public class HostIdMaker : AbstractUniqueIdentifierMakerRestricted<HostConstruct, HostBlock, HostPart>
	{
		public HostIdMaker(HostConstruct construct) : base(construct)
		{
		}
	}
}
