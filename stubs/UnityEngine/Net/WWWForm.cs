// Stand-in for the engine's WWWForm (not the real engine): text fields kept in the order added, sent by
// UnityWebRequest.Post as application/x-www-form-urlencoded (see UnityWebRequest.cs for the wire form).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        public byte[] data
        {
            get
            {
                StringBuilder body = new StringBuilder();
                foreach (KeyValuePair<string, string> field in m_fields)
                {
                    if (body.Length > 0)
                    {
                        body.Append('&');
                    }
                    body.Append(Uri.EscapeDataString(field.Key ?? ""));
                    body.Append('=');
                    body.Append(Uri.EscapeDataString(field.Value ?? ""));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }
    }
}
