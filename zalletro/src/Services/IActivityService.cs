/*
 * Supplies workout types as a list or as a first entry, each optionally filtered, and maps a
 * workout type id to a name.
 */
using System.Collections.Generic;
using zalletro.Models;

namespace zalletro.Services
{
    public interface IActivityService
    {
        List<WorkoutTypes> GetActivityList(bool filtered);
        WorkoutTypes GetFistActivity(bool filtered);
        string GetActivityName(int workoutTypeId);
    }
}
