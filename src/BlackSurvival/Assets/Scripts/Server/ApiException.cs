/// <summary>
/// Carries an API error's code and error action, with the server message as the exception message.
/// </summary>
public class ApiException : System.Exception
{
    public int Code { get; private set; }
    public ErrorAction ErrorAction { get; private set; }

    public ApiException(ApiResultContainer res)
        : base(res.msg)
    {
        this.Code = res.code;
        this.ErrorAction = res.errorAction;
    }
}
