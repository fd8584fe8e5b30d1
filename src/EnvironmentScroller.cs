/*
 * Declares a parameterless jump callback type and terrain kinds, with None first.
 */
using UnityEngine;

public delegate void JumpDelegate();

public enum EnvironmentTerrain
{
	None,
	Forest1,
	Forest2,
	Forest3,
	Water
}
