using System;
using System.Threading;
using System.Threading.Tasks;
using zalletro.Messages;
using Xamarin.Forms;

namespace zalletro.Services
{
	/// <summary>
	/// Service to run a timer and let other classes know every second.
	/// </summary>
	public class TimerService : ITimerService
	{
		private readonly IMessenger _messenger;
		private readonly Task _timer;
		private IGPSReallyAvailableService _GPSReallyAvailableService;
		private IPedometerService _PedometerService;
		private bool _DeferredLocationUpdatesAvailable;
		private ManualResetEvent _manualResetEvent = new ManualResetEvent(true);
		
		#region constructor

		//Start the timer that publishes the TickMessage for the other services, and listen for background status changes
		public TimerService()
		{
			_messenger = DependencyService.Get<IMessenger>();
			_GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();
			_PedometerService = DependencyService.Get<IPedometerService>();
			_DeferredLocationUpdatesAvailable = _GPSReallyAvailableService.DeferredLocationUpdatesAvailable();
			_messenger.Subscribe<BackgroundStatusMessage>(this, BackgroundStatusChanged);

			// The loop never exits, so it runs for as long as the process does.
			_timer = Task.Run(async () =>
			{
				await Tick();
			});
		}

		#endregion constructor

		//Let the rest of the app know every second
		private async Task Tick()
        {
			while (true)
			{
				// The delay comes before the publish, so the first tick arrives about one second
				// after construction. Each gap is 1 second plus the publish time.
				await Task.Delay(1000);
                try
                {
                    // Exceptions are swallowed so that one failed publish does not end the loop.
                    _messenger.Publish(new TickMessage(this));
                }
                catch(Exception)
                {
                    //There are some weird times where we get a null reference exception here.  Just catch it!
                }
				// The event starts signalled, so this returns at once unless the event has been
				// reset.
				_manualResetEvent.WaitOne();
			}
		}

		private void BackgroundStatusChanged(BackgroundStatusMessage message)
        {
		}
	}
}
