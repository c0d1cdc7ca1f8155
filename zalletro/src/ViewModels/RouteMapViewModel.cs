/*
 * Gives a route map page the stored points of one past workout. It fetches them from the workout
 * service by workout history id, passing 0 for both remaining arguments.
 */
using System.Collections.Generic;
using zalletro.Models;
using Xamarin.Forms;
using zalletro.Services;

namespace zalletro.ViewModels
{
    public class RouteMapViewModel : BaseViewModel
    {
        readonly IWorkoutService _workoutService;

        public RouteMapViewModel(INavigation navigation) : base(navigation)
        {
            _workoutService = DependencyService.Get<IWorkoutService>();
        }

        public List<WorkoutMaps> LoadMap(int workoutHistoryID)
        {
            return _workoutService.GetPoints(workoutHistoryID, 0, 0);
        }
    }
}
