/*
 * Starts and ends step counting, and reads, resets and queries the step count.
 */
namespace zalletro.Services
{
    public interface IPedometerService
    {
        int GetStepCount();
        void StartService();
        void EndService();
        void ResetStepCount();
        void QueryStepCount();
    }
}
