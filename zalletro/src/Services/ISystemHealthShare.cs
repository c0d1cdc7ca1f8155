/*
 * Writes a walk's distance, calories burned and start and end times to system health, and requests
 * authorization.
 */
using System;

namespace zalletro.Services
{
	public interface ISystemHealthShare
    {
        void StoreWalkDistance(double distance, double caloriesBurned, DateTime startTime, DateTime endTime);
        void RequestAuthorization();
    }
}
