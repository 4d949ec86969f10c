/*
 * Lists three modes: none, per segment or per line.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public enum ResolutionMode
	{
		None,
		PerSegment,
		PerLine
	}
}
