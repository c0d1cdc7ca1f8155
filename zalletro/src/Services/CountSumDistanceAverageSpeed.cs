namespace zalletro.Services
{
    /// <summary>
    /// this class keep the confrontation of
    /// количество, сумма дистанции, средняя скорость
    /// </summary>
    public class CountSumDistanceAverageSpeed
    {
        public int NumberOfObject { get; set; }
        public float SumDistance { get; set; }
        /// <summary>
        /// Stored as set, never recomputed from SumDistance or SumDuration here.
        /// </summary>
        public float AverageSpeed { get; set; }
        public float SumDuration { get; set; }
    }
}
