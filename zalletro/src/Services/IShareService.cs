/*
 * Shares one workout activity, identified by its integer workout history id.
 */
namespace zalletro.Services
{
    public interface IShareService
    {
        void ShareActivity(int workoutHistoryID);
    }
}
