/*
 * Declares terrain fill-mode and direction enums, plus a path interface whose Build takes a
 * full-rebuild flag.
 */
using UnityEngine;

//
// TERRAIN ENUMS
//
public enum Brimetro2DT_FillMode
{
	Closed,
	Skirt,
	None,
	InvertedClosed,
	FillOnlyClosed,
	FillOnlySkirt
}

public enum Brimetro2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	None = 100
}

//
// PATH INTERFACE
//
public interface Brimetro2D_IPath
{
	void Build(bool aFullRebuild);
}
