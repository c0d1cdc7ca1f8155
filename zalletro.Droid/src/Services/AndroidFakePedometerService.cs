/*
 * A do-nothing pedometer service registered with DependencyService for Android. Every method is
 * empty and GetStepCount always returns 0, so callers get no step data on this platform.
 */
using zalletro.Droid.Services;
using zalletro.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(AndroidFakePedometerService))]
namespace zalletro.Droid.Services
{
    public class AndroidFakePedometerService : IPedometerService
    {
        public AndroidFakePedometerService()
        {
        }

        public void EndService()
        {
        }

        public int GetStepCount()
        {
            return 0;
        }

        public void QueryStepCount()
        {
        }

        public void ResetStepCount()
        {
        }

        public void StartService()
        {
        }
    }
}
