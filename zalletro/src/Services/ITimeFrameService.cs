/*
 * Returns the available time frames as a synchronous list.
 */
using System.Collections.Generic;
using zalletro.Models;

namespace zalletro.Services
{
    public interface ITimeFrameService
    {
        List<Timeframes> GetTimeFrameList();
    }
}
