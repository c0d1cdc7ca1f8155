using System;

namespace zalletro.Droid.Services
{
    /// <summary>
    /// One-state Kalman filter on latitude/longitude. The estimate's variance (m²) grows by q² per
    /// second between fixes and shrinks with each fix in proportion to how accurate the fix is.
    /// </summary>
    public class KalmanLatLong
    {
        private const float MinAccuracy = 1;

        private float qMetresPerSecond;
        private long timeStampMilliseconds;
        /// <summary>
        /// Negative until the first fix, which the filter then takes as it is.
        /// </summary>
        private float variance = -1;

        public double lat;
        public double lng;
        public int consecutiveRejectCount;

        public KalmanLatLong(float q)
        {
            qMetresPerSecond = q;
        }

        public void Process(double lat, double lng, float accuracy, long timeMillis, float q)
        {
            qMetresPerSecond = q;
            if (accuracy < MinAccuracy)
                accuracy = MinAccuracy;

            if (variance < 0)
            {
                timeStampMilliseconds = timeMillis;
                this.lat = lat;
                this.lng = lng;
                variance = accuracy * accuracy;
                return;
            }

            long timeIncMilliseconds = timeMillis - timeStampMilliseconds;
            if (timeIncMilliseconds > 0)
            {
                // The position may have moved by q metres each second since the last fix.
                variance += timeIncMilliseconds * qMetresPerSecond * qMetresPerSecond / 1000;
                timeStampMilliseconds = timeMillis;
            }

            // Kalman gain: 0 keeps the estimate, 1 takes the new fix as it is.
            float k = variance / (variance + accuracy * accuracy);
            this.lat += k * (lat - this.lat);
            this.lng += k * (lng - this.lng);
            variance = (1 - k) * variance;
        }
    }
}
