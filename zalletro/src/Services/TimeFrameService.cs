using System.Collections.Generic;
using System.Linq;
using zalletro.Models;
using Xamarin.Forms;

namespace zalletro.Services
{
	/// <summary>
	/// Service to query the database for Timeframes
	/// </summary>
	public class TimeFrameService : ITimeFrameService
	{
		private readonly IWFADSQLiteConnectionService _service; //The service for interacting with the database
		
		#region constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public TimeFrameService()
		{
			_service = DependencyService.Get<IWFADSQLiteConnectionService>();
			// The shared lock serializes connection use with the other database services. The
			// table is created here so that queries never run before it exists.
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					db.CreateTable<Timeframes>();
					// A new database has no time frames: the ones the app offers go in once.
					if (db.Table<Timeframes>().Count() == 0)
						db.InsertAll(new[]
						{
							new Timeframes { OrderInList = 1, Description = "Previous 7 Days", Units = "Days", Value = 7, ActiveInd = "Y" },
							new Timeframes { OrderInList = 2, Description = "Previous Month", Units = "Months", Value = 1, ActiveInd = "Y" },
							new Timeframes { OrderInList = 3, Description = "Previous Year", Units = "Years", Value = 1, ActiveInd = "Y" },
							new Timeframes { OrderInList = 4, Description = "All Time", Units = "None", Value = 0, ActiveInd = "Y" },
						});
				}
			}
		}

        #endregion constructor
		
		/// <summary>
		/// Gets the list of active Timeframes from the database
		/// </summary>
		/// <returns>List of active Timeframes from the database</returns>
		public List<Timeframes> GetTimeFrameList()
		{
			lock(_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Only rows with ActiveInd "Y" are returned, ordered by OrderInList.
					var timeframes = db.Table<Timeframes>().Where(wt => wt.ActiveInd == "Y").OrderBy(tf => tf.OrderInList).ToList();
					// First throws if no active one-month timeframe exists.
					var lastMonth = timeframes.First(tf => tf.Units == "Months" && tf.Value == 1);
					// The new labels change only the returned objects. Nothing is written back to
					// the database.
					lastMonth.Description = "Last 30 Days";
                    foreach (var timeframe in timeframes)
					{
                        if(timeframe.Description.Contains("Previous"))
						{
							// Replace changes every "Previous" in the description.
							timeframe.Description = timeframe.Description.Replace("Previous", "Last");
						}
					}
					return timeframes;
				}
			}
		}
	}
}
