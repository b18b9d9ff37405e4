using UnityEngine;

namespace Brimetro
{
	/// <summary>
	/// Shares the Build(bool) shape of Brimetro2D_IPath, so one type can fulfil both.
	/// </summary>
	public interface IProceduralMesh
	{
		Mesh MeshData { get; }
		MeshFilter MeshFilter { get; }

		void Build(bool aFullBuild);
	}
}
