/// <summary>
/// Integer payment error codes 0 to 4; MAX equals their count, 5.
/// </summary>
public enum INAPP_ERROR
    : int
{
    SKErrorUnknown = 0,
    SKErrorClientInvalid = 1,
    SKErrorPaymentCancelled = 2,
    SKErrorPaymentInvalid = 3,
    SKErrorPaymentNotAllowed = 4,
    MAX = 5,
}
