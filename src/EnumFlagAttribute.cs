using UnityEngine;

/// <summary>
/// Marks an enum field to be edited as a set of flags in the Inspector. Editor-only: it has no
/// effect at run time.
/// </summary>
public class EnumFlagAttribute : PropertyAttribute
{
}
