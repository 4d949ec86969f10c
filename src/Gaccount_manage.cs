/*
 * An account record bound to snake_case JSON keys (name, bank_name, account, depositor and two
 * timestamps), filled by Json.NET.
 */
using Newtonsoft.Json;
using System;

public class Gaccount_manage
{
    [JsonProperty("idx")]public int idx { get; set;}
    [JsonProperty("name")] public string name { get; set; }
    [JsonProperty("bank_name")] public string bank_name { get; set; }
    [JsonProperty("account")] public string account { get; set; }
    [JsonProperty("depositor")] public string depositor { get; set; }
    /// <summary>
    /// Json.NET parses the date strings here, and a missing key leaves DateTime.MinValue.
    /// </summary>
    [JsonProperty("updated_at")] public DateTime updated_at { get; set; }
    [JsonProperty("target")] public int target { get; set; }
    [JsonProperty("created_at")] public DateTime created_at { get; set; }


}
