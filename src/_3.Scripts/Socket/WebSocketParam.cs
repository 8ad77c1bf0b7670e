/// <summary>
/// Holds a single value of type T under the field name param.
/// </summary>
public class WebSocketParam<T>
{
    public T param;
}
