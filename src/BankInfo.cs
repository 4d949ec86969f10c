/*
 * A bank account record: Json.NET fills each property from the JSON key named in its attribute,
 * which matches the property name.
 */
using Newtonsoft.Json;
using System;
[Serializable]
public class BankInfo
{

    [JsonProperty("Idx")] public int Idx { get; set; }
    [JsonProperty("BankName")]public string BankName { get; set; }
    [JsonProperty("AccountNumber")] public string AccountNumber { get; set; }
    [JsonProperty("AccountHolder")] public string AccountHolder { get; set; }
    [JsonProperty("UserIdx")] public int UserIdx { get; set; }
    [JsonProperty("UserId")] public string UserId { get; set; }
    /// <summary>
    /// Keys missing from the payload leave the ints at 0 and the dates at DateTime.MinValue.
    /// </summary>
    [JsonProperty("CreatedAt")] public DateTime CreatedAt { get; set; }
    [JsonProperty("UpdatedAt")]public DateTime UpdatedAt { get; set; }

}
