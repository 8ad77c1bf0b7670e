/// <summary>
/// Describes a failed request. With type Http the HTTP call itself failed; with InvalidResponse the
/// body did not parse; with None the server answered with a non-200 code, and errorType,
/// errorAction and message come from that answer. ToString joins all four fields.
/// </summary>
public class RequestDelegateError
{
    public enum ErrorType
    {
        None,
        Http,
        InvalidResponse
    }

    public ErrorType type;
    public BlackSurvival.Model.ErrorType errorType;
    public ErrorAction errorAction;
    public string message;

    public RequestDelegateError(ErrorType type, BlackSurvival.Model.ErrorType errorType, ErrorAction errorAction, string message)
    {
        this.type = type;
        this.errorType = errorType;
        this.errorAction = errorAction;
        this.message = message;
    }

    public override string ToString()
    {
        return string.Format("{0} {1} {2}: {3}", type, errorType, errorAction, message);
    }
}
