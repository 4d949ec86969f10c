/*
 * Property attribute that stores the member names of an enum type, ordered by their underlying
 * values.
 */
using UnityEngine;

public class EnumNamedArrayAttribute : PropertyAttribute
{
    public string[] names;
    public EnumNamedArrayAttribute(System.Type namesEnumType)
    {
        this.names = System.Enum.GetNames(namesEnumType);
    }
}
