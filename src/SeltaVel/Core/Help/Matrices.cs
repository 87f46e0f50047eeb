using UnityEngine;

namespace SeltaVel.Core.Help
{
	public static class Matrices
	{
		/// <summary>
		/// The world matrix of a child given in this (parent world) matrix's space.
		/// </summary>
		public static Matrix4x4 LocalMatrixToGlobalMatrix(this Matrix4x4 parent, Matrix4x4 local) => parent * local;
	}
}
