/*
 * Lists location error kinds; by declaration order ServiceUnavailable is 0 and None is 4.
 */
namespace zalletro.Models
{
    public enum LocationErrorCode
    {
        ServiceUnavailable,
        PermissionDenied,
        PositionUnavailable,
        Timeout,
        None
    }
}
