/*
 * An edge between two nodes. The constructor adds the edge to A's ConnectionsA and B's
 * ConnectionsB, fixes Length as the distance between their positions at that moment, and sets the
 * state to Complete. Delete removes both registrations and marks the edge Deleted.
 */
using UnityEngine;

namespace SeltaVel.Common.Wiring
{
    public class Connection : NetworkInfrastructure, IConnection
    {
		public INode A
		{
			get;
			set;
		}

		public INode B
		{
			get;
			set;
		}

		public ConnectionState State 
		{ 
			get;
			set;
		} 
	
		public float Length
		{
			get;
			private set;
		}

	
		public Connection(INode a, INode b)
		{
			A = a;
			B = b;

			A.ConnectionsA.Add(this);
			B.ConnectionsB.Add(this);

			Length = (float)Vector3.Distance(A.Position, B.Position);

			State = ConnectionState.Complete;
		}

		public void Delete()
		{
			A.ConnectionsA.Remove(this);
			B.ConnectionsB.Remove(this);

			State = ConnectionState.Deleted;
		}
    }
}
