/*
 * The kinds of result HttpRequest can report; None is the value until a result is set.
 */
namespace Neptune.Http
{
    public enum HttpResultStates
    {
        None,
        OK,
        Redirected,
        ClientError,
        ServerError,
        Aborted,
        TimedOut,
        Exception
    }
}
