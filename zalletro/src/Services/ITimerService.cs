namespace zalletro.Services
{
    /// <summary>
    /// The timer that publishes a TickMessage every second (TimerService).
    /// </summary>
    public interface ITimerService
    {
    }
}
