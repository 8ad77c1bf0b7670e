/*
 * Newtonsoft.Json maps server response envelopes onto these fields by short keys; the generic
 * subclass adds a typed payload.
 */
using Newtonsoft.Json;

public class ApiResultContainer
{
    [JsonProperty("cod")]
    public int code;
    /// <summary>
    /// With no attribute, this field maps to the JSON key matching its own name.
    /// </summary>
    public string msg;
    [JsonProperty("eac")]
    public ErrorAction errorAction;
}
public class ApiResultContainer<T> : ApiResultContainer
{
    [JsonProperty("rst")]
    public T results;
}
