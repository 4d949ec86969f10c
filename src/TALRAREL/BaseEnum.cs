/*
 * Defines an attribute that attaches a string to a field, and an extension that reads it back from
 * an AfterPreflopRaiseSlider member.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace TALRAREL
{
    namespace Data
    {
        public class StringValue : System.Attribute
        {
            private string _value;

            public StringValue(string value)
            {
                _value = value;
            }

            public string Value
            {
                get { return _value; }
            }
        }
    }
}

public static class EnumHelper
{

    #region String Value

    //Will return the string value for the enum member (assumes all enums that use this have string value)
    public static string GetEnumDescription(this TALRAREL.Data.AfterPreflopRaiseSlider enumValue)
    {
        string output = null;
        // Looks up the enum member's own field by its name, then takes the first StringValue on
        // it; a member without one yields null.
        var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
        TALRAREL.Data.StringValue[] attrs =
            fieldInfo.GetCustomAttributes(typeof(TALRAREL.Data.StringValue), false) as TALRAREL.Data.StringValue[];
        if (attrs.Length > 0)
        {
            output = attrs[0].Value;
        }
        return output;
    }
    #endregion

}
